using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using Tween = DG.Tweening;

/// <summary>
/// Shows two frames, one after the other, with a tap between them, and then returns to Title. edcnt
/// selects the step: at 0 a tap swaps frames[0] for frames[1], and at 1 a tap fades everything out
/// and loads Title. Both taps run through IFrameChange. That coroutine reads edcnt after its
/// 2-second wait, and edcnt is incremented only inside it, after the button is hidden.
/// </summary>
public class NormalEnd : MonoBehaviour
{
    public GameObject btn;
    public TweenAlpha fade;
    public List<TweenAlpha> frames = new List<TweenAlpha>();

    /// <summary>
    /// Step index, 0 or 1. It is raised only in IFrameChange, after frames[1] has appeared.
    /// </summary>
    private int edcnt;

    private void Start()
    {
        fade.PlayForward();
        StartCoroutine(IFadeAfterEvent());
    }

    private IEnumerator IFadeAfterEvent()
    {
        yield return new WaitForSeconds(3.2f);
        frames[0].PlayForward();
        yield return new WaitForSeconds(2);
        // The button appears 5.2 seconds after Start, once frames[0] has faded in.
        btn.SetActive(true);
    }

    public void OnTapBtn()
    {
        // Values other than 0 and 1 are ignored.
        switch (edcnt)
        {
            case 0:
                btn.SetActive(false);
                frames[0].PlayReverse();
                StartCoroutine(IFrameChange());
                break;
            case 1:
                btn.SetActive(false);
                frames[1].PlayReverse();
                fade.PlayReverse();
                StartCoroutine(IFrameChange());
                break;
            default:
                break;
        }
    }

    private IEnumerator IFrameChange()
    {
        yield return new WaitForSeconds(2);
        // Reads the same edcnt value that the tap saw, because the button stays hidden until the
        // increment below.
        switch (edcnt)
        {
            case 0:
                frames[1].PlayForward();
                yield return new WaitForSeconds(2);
                // Increments before the button is shown again, so the next tap takes case 1.
                edcnt++;
                btn.SetActive(true);
                break;
            case 1:
                yield return new WaitForSeconds(2);
                SceneManager.LoadScene("Title");
                break;
            default:
                break;
        }
    }
}
