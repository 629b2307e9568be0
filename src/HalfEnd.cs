/*
 * Runs a timed caption sequence and then waits for one tap before moving to Stage11. Start
 * launches IFadeAfterEvent, which shows texts[0], then the fade with texts[0] going out, then
 * texts[1] to texts[3] at 2-second intervals, so texts needs four entries. The button appears
 * last, about 13 seconds in. OnTapBtn hides the button, reverses the fade, moves the background
 * and loads Stage11 after 3 seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using Tween = DG.Tweening;

public class HalfEnd : MonoBehaviour
{

    public TweenAlpha fade;
    public GameObject btn;
    public List<TweenAlpha> texts = new List<TweenAlpha>();
    public TweenPosition back;

    private void Start()
    {
        StartCoroutine(IFadeAfterEvent());
    }

    private IEnumerator IFadeAfterEvent()
    {
        yield return new WaitForSeconds(2);
        texts[0].PlayForward();
        yield return new WaitForSeconds(2);
        fade.PlayForward();
        texts[0].PlayReverse();
        yield return new WaitForSeconds(3.2f);
        texts[1].PlayForward();
        yield return new WaitForSeconds(2);
        texts[2].PlayForward();
        yield return new WaitForSeconds(2);
        texts[3].PlayForward();
        yield return new WaitForSeconds(2);
        btn.SetActive(true);
    }

    public void OnTapBtn()
    {
        // Hiding the button first stops a second tap from starting another scene change.
        btn.SetActive(false);
        fade.PlayReverse();
        back.PlayForward();
        StartCoroutine(IFrameChange());
    }

    private IEnumerator IFrameChange()
    {
        yield return new WaitForSeconds(3);
        SceneManager.LoadScene("Stage11");
    }
}
