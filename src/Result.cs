using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using System.Collections;

public class Result : MonoBehaviour
{
    public UI_Fade fade;
    public GameObject cont;

    string line_url;
    GameObject audiopreobj;

    void Awake()
    {
        fade.Init();
        fade.i_fade.color = Color.black;
        fade.i_fade.start_color = Color.black;
        fade.i_fade.end_color = new Color(0, 0, 0, 0);
    }

    public void OnDestroy()
    {
        if (audiopreobj != null) Destroy(audiopreobj);
        Debug.Log("OnPostprocessScene");
    }

    // Use this for initialization
    IEnumerator Start()
    {
        audiopreobj = GameObject.Find("AudioController");
        if (!PlayerPrefs.HasKey("全Stクリア"))
        {
            PlayerPrefs.SetString("全Stクリア", "クリア");
        }
#if UNITY_IOS
        line_url = "http://share.example/line";
#elif UNITY_ANDROID
        line_url = "http://share.example/line";
#endif
        yield return StartCoroutine(fade.FadeIn(3.0f));
        yield return new WaitForSeconds(2.0f);
        cont.GetComponent<TweenAlpha>().PlayForward();
        yield return new WaitForSeconds(1.2f);
        cont.GetComponent<Collider2D>().enabled = false;
    }

    public void OnHome()
    {
        cont.GetComponent<Collider2D>().enabled = true;
        StartCoroutine(IGoTitle());
    }

    public void OnLineFriends()
    {
        Application.OpenURL(line_url);
    }

    IEnumerator IGoTitle()
    {
        AudioController.StopMusic(2.0f);
        yield return StartCoroutine(fade.FadeOut(2.0f));
        SceneManager.LoadScene("Title");
    }
}
