/*
 * Scripted ending scene of three frames advanced by a button: edcnt selects the step, OnTapBtn
 * hides the button and fades out the current frame, and IFrameChange plays the next part two
 * seconds later. The button reappears only after edcnt has been incremented, so each step runs
 * once; step 2 loads the Result scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.Collections;

public class TrueEnd : MonoBehaviour
{
    public GameObject btn;
    public TweenAlpha fade;
    public TweenAlpha art;
    /// <summary>
    /// Needs at least three entries, indexed 0 to 2.
    /// </summary>
    public List<TweenAlpha> frames = new List<TweenAlpha>();

    int edcnt;
    // Use this for initialization
    void Start()
    {
        fade.PlayForward();
        StartCoroutine(IFadeAfterEvent());
    }

    IEnumerator IFadeAfterEvent()
    {
        yield return new WaitForSeconds(3.2f);
        frames[0].PlayForward();
        yield return new WaitForSeconds(2.0f);
        btn.SetActive(true);
    }

    public void OnTapBtn()
    {
        switch (edcnt)
        {
            case 0:
                btn.SetActive(false);
                frames[0].PlayReverse();
                // fade's duration is set before each reverse: 1 s here and 3 s at the last step.
                fade.duration = 1.0f;
                fade.PlayReverse();
                StartCoroutine(IFrameChange());
                break;
            case 1:
                btn.SetActive(false);
                frames[1].PlayReverse();
                StartCoroutine(IFrameChange());
                break;
            case 2:
                btn.SetActive(false);
                frames[2].PlayReverse();
                fade.duration = 3.0f;
                fade.PlayReverse();
                StartCoroutine(IFrameChange());
                break;
            default:
                break;
        }
    }

    IEnumerator IFrameChange()
    {
        yield return new WaitForSeconds(2.0f);
        // edcnt is still the value OnTapBtn saw, since it changes only inside this coroutine.
        switch (edcnt)
        {
            case 0:
                art.PlayForward();
                yield return new WaitForSeconds(2.0f);
                art.PlayReverse();
                yield return new WaitForSeconds(2.0f);
                fade.PlayForward();
                yield return new WaitForSeconds(1.0f);
                frames[1].PlayForward();
                // Incremented before the button returns, so the next tap takes case 1.
                edcnt += 1;
                yield return new WaitForSeconds(2.0f);
                btn.SetActive(true);
                break;
            case 1:
                frames[2].PlayForward();
                yield return new WaitForSeconds(2.0f);
                edcnt += 1;
                btn.SetActive(true);
                break;
            case 2:
                yield return new WaitForSeconds(2.0f);
                SceneManager.LoadScene("Result");
                break;
            default:
                break;
        }
    }
}
