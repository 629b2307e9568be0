/*
 * Drives the stage-select screen. Init unlocks stages according to clear flags saved in
 * PlayerPrefs. Start plays an interstitial ad when one is available, along with the menu music.
 * The home and stage buttons share one lock and SceneMove, which fades out over the length of the
 * tap sound and then loads the target scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using Spine;

public class SelectManager : MonoBehaviour
{
    public UI_Fade fade;
    public GameObject[] clears;
    public GameObject[] gray;
    public Collider2D[] stagecols;
    /// <summary>
    /// Set by the first accepted button press and never cleared here. After that, every later press
    /// is ignored until the scene changes.
    /// </summary>
    private bool btn_limiter;

    private void Awake()
    {
        fade.Init();
        fade.i_fade.color = Color.black;
    }

    private void Start()
    {
        Init();

        if (AdExtension.Singleton<AdInterstitial>.Instance != null)
        {
            AdExtension.Singleton<AdInterstitial>.Instance.StageSelectAdShow();
        }
        fade.Init();
        AudioController.PlayMusic("bgm");
    }

    private void Init()
    {
        // Stage slot i (1 to 7) opens when the key ClearStage{i} exists, meaning the previous
        // stage was cleared. For example, ClearStage1 enables stagecols[1] and hides gray[1].
        for (int i = 1; i < 8; i++)
        {
            if (PlayerPrefs.HasKey("ClearStage" + i))
            {
                stagecols[i].enabled = true;
                gray[i].SetActive(false);
            }
        }
        // The first stage is always playable.
        stagecols[0].enabled = true;
        gray[0].SetActive(false);

        // The clear mark of slot i depends on ClearStage{i+1}. ClearStage1, for example, shows
        // clears[0]. Each array needs eight entries.
        for (int i = 0; i < 8; i++)
        {
            if (PlayerPrefs.HasKey("ClearStage" + (i + 1)))
            {
                clears[i].SetActive(true);
            }
        }
    }

    public void OnHomeBtn()
    {
        if (!btn_limiter)
        {
            ButtonLimiter();
            StartCoroutine(SceneMove("Title"));
        }
    }

    public void OnStageBtn(GameObject obj)
    {
        if (!btn_limiter)
        {
            ButtonLimiter();
            // The stage button's GameObject name is used as the scene name.
            StartCoroutine(SceneMove(obj.name));
        }
    }

    public IEnumerator SceneMove(string scene_name)
    {
        AudioObject audio = AudioController.Play("tap");
        // The fade lasts exactly as long as the tap sound's clip.
        yield return StartCoroutine(fade.FadeOut(audio.clipLength));
        AudioController.StopMusic(2);

        // Any name that contains "Stage" is loaded directly. Apart from that, only "Title" is
        // recognised, and other names load nothing.
        if (scene_name.Contains("Stage"))
        {
            SceneManager.LoadScene(scene_name);
        }
        else
        {
            switch (scene_name)
            {
                case "Title":
                    SceneManager.LoadScene("Title");
                    break;

                default:
                    break;
            }
        }

        yield break;
    }

    private void ButtonLimiter()
    {
        btn_limiter = true;
    }
}
