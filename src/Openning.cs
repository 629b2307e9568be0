/*
 * Plays the opening as tap-driven text lines over changing backgrounds and then loads Stage01.
 * Start fades in and shows oplabels[0]. Each OnTapBtn call advances opcnt. Values 2, 6, 13, 17,
 * 20, 27 and 28 hide the tap target and run a coroutine that ends by showing the line for that
 * same opcnt. The other values just show the next line. backcnt indexes the visible entry of
 * backobj. It reaches 7 in IStageMove, so backobj needs eight entries.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;

public class Openning : MonoBehaviour
{
    public GameObject maincamera;
    public TweenAlpha labelobj;
    public UILabel label;
    [TextArea(3, 3)] public List<string> oplabels;
    public TweenAlpha fade1;
    public TweenAlpha fade2;
    public TweenPosition tree1;
    public TweenPosition tree2;
    public List<TweenAlpha> backobj;
    public GameObject scrtap;
    public UI_Fade fade;
    /// <summary>
    /// Index into oplabels and the step counter. Only OnTapBtn increments it.
    /// </summary>
    private int opcnt;
    /// <summary>
    /// Visible background index. It goes to 1 at step 2, to 2, 3 and 4 at steps 6, 13 and 17, to 5
    /// and then 6 in IOpCut, and to 7 in IStageMove.
    /// </summary>
    private int backcnt;

    private void Awake()
    {
        fade.Init();
        // The overlay starts fully black and its tween ends at transparent black, so FadeIn
        // reveals the scene.
        fade.i_fade.color = Color.black;
        fade.i_fade.start_color = Color.black;
        fade.i_fade.end_color = new Color(0, 0, 0, 0);
    }

    IEnumerator Start()
    {
        yield return StartCoroutine(fade.FadeIn(3));
        AudioController.PlayMusic("bgm");
        yield return new WaitForSeconds(1);
        backobj[backcnt].PlayForward();
        yield return new WaitForSeconds(0.5f);
        label.text = oplabels[opcnt];
        yield return new WaitForSeconds(0.2f);
        scrtap.SetActive(true);
    }

    public void OnTapBtn()
    {
        opcnt++;
        // Each of these steps cross-fades to the next background. For example, at opcnt 13
        // backobj[2] fades out, backcnt becomes 3, and IOpBackChange fades in backobj[3] before
        // showing oplabels[13].
        if (opcnt == 6 || opcnt == 13 || opcnt == 17)
        {
            scrtap.SetActive(false);
            label.text = string.Empty;
            backobj[backcnt].PlayReverse();
            backcnt++;
            StartCoroutine(IOpBackChange());
        }
        else if (opcnt == 20)
        {
            scrtap.SetActive(false);
            label.text = string.Empty;
            StartCoroutine(IOpCut());
        }
        else if (opcnt == 27)
        {
            maincamera.GetComponent<Animator>().Play("move2");
            label.text = string.Empty;
            scrtap.SetActive(false);
            AudioController.Play("op_ed_nagu");
            StartCoroutine(IOpNagu());
        }
        else if (opcnt == 28)
        {
            scrtap.SetActive(false);
            label.text = string.Empty;
            StartCoroutine(IStageMove());
        }
        else if (opcnt == 2)
        {
            scrtap.SetActive(false);
            label.text = string.Empty;
            backobj[backcnt].PlayReverse();
            backcnt++;
            StartCoroutine(IOP2Change());
        }
        else
        {
            // Steps without an event show their line immediately.
            label.text = oplabels[opcnt];
        }
    }

    private IEnumerator IOpBackChange()
    {
        yield return new WaitForSeconds(2.5f);
        backobj[backcnt].PlayForward();
        yield return new WaitForSeconds(1.5f);
        label.text = oplabels[opcnt];
        scrtap.SetActive(true);
    }

    private IEnumerator IOP2Change()
    {
        yield return new WaitForSeconds(2.5f);
        // The new background and both trees appear first. The background's TweenScale and the tree
        // movements start 0.7 seconds later.
        backobj[backcnt].PlayForward();
        tree1.gameObject.SetActive(true);
        tree2.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        //バックを引く
        backobj[backcnt].GetComponent<TweenScale>().PlayForward();
        tree1.PlayForward();
        tree2.PlayForward();
        yield return new WaitForSeconds(2f);
        label.text = oplabels[opcnt];
        scrtap.SetActive(true);
    }

    private IEnumerator IOpCut()
    {
        yield return new WaitForSeconds(1);
        // Unlike the other changes, backobj[4] is left visible here while backobj[5] plays over
        // it. Both are reversed together 0.5 seconds later, and backobj[6] comes in.
        backcnt++;
        backobj[backcnt].PlayForward();
        AudioController.Play("knife_retake1");
        maincamera.GetComponent<Animator>().Play("move2");
        yield return new WaitForSeconds(0.5f);
        AudioController.Play("scream");
        backobj[backcnt - 1].PlayReverse();
        backobj[backcnt].PlayReverse();
        backcnt++;
        backobj[backcnt].PlayForward();

        label.text = oplabels[opcnt];
        scrtap.SetActive(true);
    }

    private IEnumerator IOpNagu()
    {
        yield return new WaitForSeconds(0.8f);
        label.text = oplabels[opcnt];
        scrtap.SetActive(true);
    }

    private IEnumerator IStageMove()
    {
        // A series of quick fade-outs and fade-ins, with fade1 shown in between, gives a flicker.
        // The background swap to backobj[7] and fade2 happen while the screen is fully black.
        yield return StartCoroutine(fade.FadeOut(0.3f));
        yield return StartCoroutine(fade.FadeIn(0.3f));
        fade1.PlayForward();
        yield return new WaitForSeconds(0.5f);
        yield return StartCoroutine(fade.FadeOut(0.4f));
        yield return new WaitForSeconds(0.1f);
        yield return StartCoroutine(fade.FadeIn(0.6f));
        yield return new WaitForSeconds(0.8f);
        yield return StartCoroutine(fade.FadeOut(2));
        fade1.gameObject.SetActive(false);
        backobj[backcnt].PlayReverse();
        backcnt++;
        backobj[backcnt].PlayForward();
        fade2.PlayForward();
        yield return StartCoroutine(fade.FadeIn(1));
        yield return new WaitForSeconds(1);
        // Fades the music out over 2 seconds, matching the final 2-second fade-out, before Stage01
        // loads.
        AudioController.StopMusic(2);
        yield return StartCoroutine(fade.FadeOut(2));
        SceneManager.LoadScene("Stage01");
    }
}
