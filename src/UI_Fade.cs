using UnityEngine;
using System.Collections;

/// <summary>
/// The screen fade: i_fade is the overlay. FadeIn moves its colour from start_color to end_color, FadeOut
/// from end_color back to start_color.
/// </summary>
public class UI_Fade : MonoBehaviour
{
    public FadeImage i_fade = new FadeImage();

    [System.Serializable]
    public class FadeImage
    {
        public Color color;
        public Color start_color;
        public Color end_color;
    }

    /// <summary> Start black, end clear, and the overlay clear. </summary>
    public void Init()
    {
        i_fade.start_color = Color.black;
        i_fade.end_color = new Color(0, 0, 0, 0);
        i_fade.color = i_fade.end_color;
    }

    public IEnumerator FadeIn(float time)
    {
        return Fade(i_fade.start_color, i_fade.end_color, time);
    }

    public IEnumerator FadeOut(float time)
    {
        return Fade(i_fade.end_color, i_fade.start_color, time);
    }

    IEnumerator Fade(Color from, Color to, float time)
    {
        for (float t = 0; t < time; t += Time.deltaTime)
        {
            i_fade.color = Color.Lerp(from, to, t / time);
            yield return null;
        }
        i_fade.color = to;
    }
}
