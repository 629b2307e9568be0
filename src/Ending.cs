/*
 * Plays the ending as a tap-driven sequence of text lines over cross-fading backgrounds, and then
 * hands over to the result screen. Start fades the scene in and shows the first line. After that,
 * each OnTapBtn call advances edcnt. Most values of edcnt only show the next string of oplabels.
 * Certain values hide the tap target, clear the text and start a coroutine, which plays flashes,
 * sounds or a background change and then shows the line for that same edcnt. Two indices are
 * shared by every method: edcnt into oplabels, and backcnt into backobj, the background currently
 * on screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;

public class Ending : MonoBehaviour
{
    public GameObject maincamera;
    public UILabel label;
    [TextArea(3, 3)] public List<string> oplabels;
    public TweenAlpha fade1;
    public TweenAlpha fade2;
    public TweenAlpha fade3;
    public TweenAlpha fade4;
    public TweenAlpha laugh;
    public TweenPosition owner;
    public List<TweenAlpha> backobj;
    public GameObject scrtap;
    public UI_Fade fade;
    /// <summary>
    /// Position in oplabels and the step counter for the whole ending. Only OnTapBtn increments it,
    /// and the coroutines read it again when they finish.
    /// </summary>
    private int edcnt;
    /// <summary>
    /// Index of the visible background. It only moves forward: 0→1 at step 4, 1→2 in ICnt6Event,
    /// 2→3 at step 8, 3→4 in ICnt11Event and 4→5 at step 23. So backobj needs at least six entries.
    /// </summary>
    private int backcnt;
    public GameObject edscr;
    public GameObject edui;
    public GameObject audio_ctrl;

    private void Awake()
    {
        // Keeps the audio object alive when later scenes load, so the ending music can continue
        // into them.
        DontDestroyOnLoad(audio_ctrl);
        fade.Init();
        // The overlay starts fully black and its tween ends at transparent black. FadeIn therefore
        // reveals the scene out of black.
        fade.i_fade.color = Color.black;
        fade.i_fade.start_color = Color.black;
        fade.i_fade.end_color = new Color(0, 0, 0, 0);
    }

    IEnumerator Start()
    {
        // Waits for the 3-second fade-in to finish before the music and the first background
        // begin.
        yield return StartCoroutine(fade.FadeIn(3));
 
        AudioController.PlayMusic("ending");
        yield return new WaitForSeconds(1);
        backobj[backcnt].PlayForward();
        yield return new WaitForSeconds(0.5f);
        label.text = oplabels[edcnt];
        yield return new WaitForSeconds(0.2f);
        scrtap.SetActive(true);
    }

    /// <summary>
    /// Each special branch hides scrtap before it starts its coroutine, and the coroutine shows
    /// scrtap again only after it writes oplabels[edcnt]. The shown line therefore matches the tap
    /// that started the event. For example, the third tap makes edcnt 3, and ICnt3Event later shows
    /// oplabels[3].
    /// </summary>
    public void OnTapBtn()
    {
        edcnt++;
        if (edcnt == 3)
        {
            scrtap.SetActive(false);
            label.text = string.Empty;
            StartCoroutine(ICnt3Event());
        }
        else if (edcnt == 4)
        {
            scrtap.SetActive(false);
            label.text = string.Empty;
            // Fades out the current background and fades in the next one at the same time, so the
            // two cross-fade.
            backobj[backcnt].PlayReverse();
            backcnt++;
            backobj[backcnt].PlayForward();
            StartCoroutine(ICnt4Event());
        }
        else if(edcnt ==6)
        {
            scrtap.SetActive(false);
            label.text = string.Empty;
            StartCoroutine(ICnt6Event());
        }
        else if (edcnt == 8)
        {
            scrtap.SetActive(false);
            label.text = string.Empty;
            // fade3 is given a 2-second duration here, and ICnt8Event plays it back after a
            // 3-second wait.
            fade3.duration = 2;
            fade3.PlayForward();
            // Uses a slower 3-second fade-out for this background. The next background appears
            // only later, in ICnt8Event.
            backobj[backcnt].duration = 3;
            backobj[backcnt].PlayReverse();
            backcnt++;
            StartCoroutine(ICnt8Event());
        }
        else if (edcnt == 11)
        {
            scrtap.SetActive(false);
            label.text = string.Empty;
            AudioController.Play("shock1");
            owner.PlayForward();
            StartCoroutine(ICnt11Event());
        }
        else if (edcnt == 12)
        {
            scrtap.SetActive(false);
            label.text = string.Empty;
            // Brings in backobj[4]. ICnt11Event already advanced backcnt past the background it
            // cut away.
            backobj[backcnt].PlayForward();
            StartCoroutine(ICnt12Event());
        }
        else if (edcnt == 23)
        {
            scrtap.SetActive(false);
            label.text = string.Empty;
            backobj[backcnt].PlayReverse();
            backcnt++;
            StartCoroutine(IEDBackChange());
        }
        else if (edcnt == 25)
        {
            scrtap.SetActive(false);
            label.text = string.Empty;
            StartCoroutine(IStageMove());
        }
        else
        {
            // Steps that trigger no event just show the next line immediately, and scrtap stays
            // active.
            label.text = oplabels[edcnt];
        }
    }

    private IEnumerator IEDBackChange()
    {
        yield return new WaitForSeconds(2.5f);
        backobj[backcnt].PlayForward();
        yield return new WaitForSeconds(1.5f);
        label.text = oplabels[edcnt];
        scrtap.SetActive(true);
    }

    private IEnumerator ICnt3Event()
    {
        yield return new WaitForSeconds(0.8f);
        fade1.PlayForward();
        yield return new WaitForSeconds(0.3f);
        fade1.PlayReverse();
        yield return new WaitForSeconds(0.3f);
        label.text = oplabels[edcnt];
        scrtap.SetActive(true);
    }

    private IEnumerator ICnt4Event()
    {
        yield return new WaitForSeconds(0.5f);
        fade2.PlayForward();
        yield return new WaitForSeconds(0.8f);
        fade2.PlayReverse();
        yield return new WaitForSeconds(0.5f);
        label.text = oplabels[edcnt];
        scrtap.SetActive(true);
    }

    private IEnumerator ICnt6Event()
    {
        fade2.PlayForward();
        yield return new WaitForSeconds(0.8f);
        fade2.PlayReverse();
        yield return new WaitForSeconds(1);
        // Uses a 1-second fade-out for this background change. The 2.5-second wait that follows
        // leaves the screen empty before the next background appears.
        backobj[backcnt].duration = 1;
        backobj[backcnt].PlayReverse();
        backcnt++;

        yield return new WaitForSeconds(2.5f);
        backobj[backcnt].PlayForward();
        yield return new WaitForSeconds(1.5f);
        label.text = oplabels[edcnt];
        scrtap.SetActive(true);
    }

    private IEnumerator ICnt8Event()
    {
        // Fades the ending music out over 1 second while fade3 covers the screen.
        AudioController.StopMusic(1);
        yield return new WaitForSeconds(3);
        fade3.PlayReverse();
        yield return new WaitForSeconds(5);
        backobj[backcnt].PlayForward();

        fade4.PlayForward();
        yield return new WaitForSeconds(2f);
        fade4.PlayReverse();
        yield return new WaitForSeconds(2.5f);
        label.text = oplabels[edcnt];
        scrtap.SetActive(true);
    }

    private IEnumerator ICnt11Event()
    {
        yield return new WaitForSeconds(0.5f);
        // A 0.05-second duration makes the background vanish almost instantly. The owner object is
        // hidden 0.03 seconds later.
        backobj[backcnt].duration = 0.05f;
        backobj[backcnt].PlayReverse();
        yield return new WaitForSeconds(0.03f);

        owner.gameObject.SetActive(false);
        backcnt++;

        label.text = oplabels[edcnt];
        scrtap.SetActive(true);
    }

    private IEnumerator ICnt12Event()
    {
        yield return new WaitForSeconds(2.5f);
        label.text = oplabels[edcnt];
        scrtap.SetActive(true);
    }

    /// <summary>
    /// Plays the "ed" music and the laugh tween, and fades to black. It then loads Result
    /// additively, so this scene stays loaded and its screen and UI roots are only deactivated.
    /// </summary>
    private IEnumerator IStageMove()
    {
        yield return new WaitForSeconds(1);
        AudioController.PlayMusic("ed");
        laugh.PlayForward();
        yield return new WaitForSeconds(2);
        yield return StartCoroutine(fade.FadeOut(2));
        SceneManager.LoadScene("Result", LoadSceneMode.Additive);
        edscr.SetActive(false);
        edui.SetActive(false);
    }
}
