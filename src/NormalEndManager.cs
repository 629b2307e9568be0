/*
 * Runs the normal ending on top of GameManager, stepping through story text, character fades and
 * caption cards on a black screen, and finally the result screen. necnt counts back-button steps:
 * Start sets it to 1, and each BackBtnAction call from 1 to 5 runs one step and increments it.
 * bbbtn counts taps on the black-screen button: taps 1 to 3 advance the cards through IBlackAfter,
 * and tap 4 starts IResult.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using Tween = DG.Tweening;
using Spine;

public class NormalEndManager : GameManager
{
    public GameObject boynObj01;
    public GameObject girlnobj01;
    public GameObject boynobj02;
    public GameObject girlnobj02;
    public GameObject neobj;
    public TweenAlpha black;
    public TweenAlpha moya;
    public TweenAlpha label01;
    public TweenAlpha label02;
    public TweenAlpha label03;
    public TweenAlpha label04;
    public TweenAlpha label05;
    public GameObject blackbackbtn;
    public GameObject result;
    /// <summary>
    /// Back-button step. Start sets it to 1, and it stops at 6, after which BackBtnAction only
    /// calls the base method.
    /// </summary>
    private int necnt;
    /// <summary>
    /// Number of taps on blackbackbtn. It selects the IBlackAfter case, and 4 ends the sequence.
    /// </summary>
    private int bbbtn;

    private string line_url;

    protected override IEnumerator Start()
    {
        // Waits for GameManager setup to finish before using ui.
        yield return StartCoroutine(base.Start());
        line_url = "http://friends.example/follow";
        ui.tool.top.obj.SetActive(false);
        ui.tool.action.obj.SetActive(true);
        ui.tool.move.obj.SetActive(false);

        yield return new WaitForSeconds(0.01f);
        // Moves necnt from 0 to 1 so that the first back press takes the first branch of
        // BackBtnAction.
        necnt++;
        UpscreenShow("Up_Text", "upscreen", false);
        // Shows text index 0 for this scene's text key. Later steps use indices 8, 13, 16 and 23.
        TextShow("ノーマルエンドセリフ", 0, true);
        AudioController.PlayMusic("end");
    }

    protected override void StageUpdate()
    {
    }

    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        base.Gimmic(obj3d, obj2d);

        string _names3d = string.Empty;
        string _names2d = string.Empty;
        if (obj3d != null)
        {
            _names3d = obj3d.name;
        }
        if (obj2d != null)
        {
            _names2d = obj2d.name;
        }
    }

    public override void LocationEvent(int screen_num)
    {
        base.LocationEvent(screen_num);
    }

    public override void TapBtnAction(string text_gimmic = "")
    {
        base.TapBtnAction(text_gimmic);
    }

    public override void BackBtnAction()
    {
        // The base action always runs first, and the necnt step is added on top of it.
        base.BackBtnAction();
        if (necnt == 1)
        {
            necnt++;
            // Every step hides the move tool, so navigation stays off while the step plays.
            ui.tool.move.obj.SetActive(false);
            UpscreenShow("Up_Text", "upscreen", false);
            TextShow("ノーマルエンドセリフ", 8, true);
            boynObj01.GetComponent<TweenAlpha>().PlayForward();
            girlnobj01.GetComponent<TweenAlpha>().PlayForward();
            boynobj02.SetActive(true);
            girlnobj02.SetActive(true);
        }
        else if (necnt == 2)
        {
            necnt++;
            ui.tool.move.obj.SetActive(false);
            boynobj02.GetComponent<TweenAlpha>().PlayReverse();
            StartCoroutine(IGirlTalkEvent());
        }
        else if (necnt == 3)
        {
            necnt++;
            ui.tool.move.obj.SetActive(false);
            // Step 3 fades to black, and IBlackAfter(0) then shows the first caption card and the
            // tap button.
            black.PlayForward();
            StartCoroutine(IBlackAfter(0));
        }
        else if (necnt == 4)
        {
            necnt++;
            ui.tool.move.obj.SetActive(false);
            UpscreenShow("Up_Text", "upscreen", false);
            TextShow("ノーマルエンドセリフ", 23, true);
            moya.PlayForward();
        }
        else if (necnt == 5)
        {
            necnt++;
            ui.tool.move.obj.SetActive(false);
            black.PlayForward();
            // Step 5 fades to black again, and IBlackAfter(4) shows the final two cards.
            StartCoroutine(IBlackAfter(4));
        }
    }

    private IEnumerator IGirlTalkEvent()
    {
        yield return new WaitForSeconds(1.5f);
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("ノーマルエンドセリフ", 13, true);
    }

    /// <summary>
    /// num is 0 from BackBtnAction step 3, 1 to 3 from OnBlackBackBtn, and 4 from step 5. Each case
    /// swaps caption cards. Case 3 instead lifts the black screen and the music, and then goes back
    /// to ordinary text at index 16 without showing the button, so the story continues through the
    /// back button.
    /// </summary>
    private IEnumerator IBlackAfter(int num)
    {
        switch (num)
        {
            case 0:
                yield return new WaitForSeconds(2.2f);
                girlnobj02.SetActive(false);
                label01.PlayForward();
                break;
            case 1:
                label01.PlayReverse();
                yield return new WaitForSeconds(1f);
                label02.PlayForward();
                break;
            case 2:
                label02.PlayReverse();
                yield return new WaitForSeconds(1f);
                label03.PlayForward();
                break;
            case 3:
                label03.PlayReverse();
                yield return new WaitForSeconds(1.5f);
                black.PlayReverse();
                AudioController.StopMusic(1.5f);
                break;
            case 4:
                yield return new WaitForSeconds(3.2f);
                label04.PlayForward();
                yield return new WaitForSeconds(1.5f);
                label05.PlayForward();
                yield return new WaitForSeconds(1f);
                break;
            default:
                break;
        }

        // Every case except 3 ends by showing the tap button again after 1.2 seconds.
        if (num != 3)
        {
            yield return new WaitForSeconds(1.2f);
            blackbackbtn.SetActive(true);
        }
        else
        {
            yield return new WaitForSeconds(2);
            AudioController.PlayMusic("bgm");
            AudioController.Play("bgm_insects");
            UpscreenShow("Up_Text", "upscreen", false);
            TextShow("ノーマルエンドセリフ", 16, true);
        }
    }

    /// <summary>
    /// Taps 1 to 3 advance the cards. The fourth tap happens after IBlackAfter(4) and closes the
    /// last two cards before the result screen. For example, bbbtn 3 runs case 3, and bbbtn 4 calls
    /// IResult.
    /// </summary>
    public void OnBlackBackBtn()
    {
        AudioController.Play("up");
        bbbtn++;
        // The button is hidden until the next IBlackAfter run shows it again, so a tap cannot be
        // counted twice.
        blackbackbtn.SetActive(false);
        if (bbbtn != 4)
        {
            StartCoroutine(IBlackAfter(bbbtn));
        }
        else
        {
            label04.PlayReverse();
            label05.duration = 1f;
            label05.PlayReverse();
            StartCoroutine(IResult());
        }
    }

    private IEnumerator IResult()
    {
        // Fades out for 2 seconds, swaps the black panel for the result objects behind the fade,
        // and fades back in over 3 seconds.
        yield return StartCoroutine(ui.fade.FadeOut(2));
        black.gameObject.SetActive(false);
        result.SetActive(true);
        neobj.SetActive(true);
        yield return StartCoroutine(ui.fade.FadeIn(3));
    }

    public void OnLineFriends()
    {
        // Opens the URL that Start stored in line_url.
        Application.OpenURL(line_url);
    }
}
