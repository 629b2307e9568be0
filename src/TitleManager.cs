/*
 * Runs the title screen: it fades in from black, shows a caution panel until the start button has
 * been pressed once, then either opens the package view or plays music and tweens in the title and
 * buttons. The package view is chosen only when it is enabled and the launch key already exists.
 * The block object stays active through these transitions and scene changes. Buttons route scenes
 * through SceneMove, and closing the package replays the same title reveal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class TitleManager : MonoBehaviour {
    public UI_Fade fade;
    public ActPackage_ actpackage;
    public AdEscapeBanner escape;
    public GameObject block;
    public TweenAlpha titles;
    public TweenAlpha btns;
    public TweenAlpha caution;

    bool ispackage;


    /// <summary>
    /// Sets the fade image black before Start runs, so FadeIn begins from a covered screen.
    /// </summary>
    void Awake() {
        fade.Init();
        fade.i_fade.color = Color.black;
    }

    // Use this for initialization
	IEnumerator Start () {
        yield return null;
        if (AdInterstitial.Instance != null) {
            AdInterstitial.Instance.Init();
        }

        ispackage = actpackage.EnableDisplay();

        // The default value makes the caution show until OnStartBtn overwrites this key.
        if (PlayerPrefs.GetString("最初のタイトル", "最初") == "最初") {
            caution.PlayForward();

            yield return new WaitForSeconds(4);
            caution.PlayReverse();
        }
        yield return new WaitForSeconds(1.5f);
        yield return StartCoroutine(fade.FadeIn(3f));

        // The launch key is written only by SceneMove, so a first run always takes the else
        // branch; block stays active here until IActClose clears it.
        if (ispackage && PlayerPrefs.HasKey("初回起動")) {
            block.SetActive(true);
            actpackage.LoadUniWebView();
        } else {
            AudioController.PlayMusic("bgm");
            titles.PlayForward();
            yield return new WaitForSeconds(1.2f);
            btns.PlayForward();
            block.SetActive(false);
        }
	}


    public void OnStartBtn() {
        PlayerPrefs.SetString("最初のタイトル", "通過");

        // The first press opens Openning; SceneMove then writes the key, so later presses go to
        // Select.
        if (!PlayerPrefs.HasKey("初回起動")) {
            StartCoroutine(SceneMove("Openning"));
        } else {
            StartCoroutine(SceneMove("Select"));
        }
    }
    public void OnSelectBtn() {
        StartCoroutine(SceneMove("Select"));
    }

    public void OnActPackageClose() {
        AudioController.Play("tap");
        actpackage.Close();
        StartCoroutine(IActClose());
    }
    IEnumerator IActClose() {
        yield return new WaitForSeconds(0.5f);

        AudioController.PlayMusic("bgm");
        titles.PlayForward();
        yield return new WaitForSeconds(1.2f);
        btns.PlayForward();
        yield return new WaitForSeconds(1.2f);
        block.SetActive(false);
    }

    /// <summary>
    /// Fades out over the start clip's length, stops music over 2 seconds, waits 2 seconds, then
    /// loads: names containing "Stage" load directly, other names load only if listed in the
    /// switch.
    /// </summary>
    public IEnumerator SceneMove(string scene_name) {
        block.SetActive(true);
        PlayerPrefs.SetString("初回起動", "起動");

        var audio = AudioController.Play("start");
        yield return StartCoroutine(fade.FadeOut(audio.clipLength));
        AudioController.StopMusic(2);

        yield return new WaitForSeconds(2);


        if (scene_name.Contains("Stage")) {
            SceneManager.LoadScene(scene_name);
        } else {
            switch (scene_name) {
                case "Title":
                    SceneManager.LoadScene("Title");
                    break;
                case "Select":
                    SceneManager.LoadScene("Select");
                    break;
                case "Openning":
                    SceneManager.LoadScene("Openning");
                    break;
                case "Stage01":
                    SceneManager.LoadScene("Stage01");
                    break;
            }
        }
    }


    public void OnPrivacy() {
        AudioController.Play("menu");
        if (AdUtility.IsAd) {
            AdInterstitial.IsExclusion = true;
        }
        string url = "https://studio.example/api/template/escape/privacypolicy.html";
        Application.OpenURL(url);
    }
}
