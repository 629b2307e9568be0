/*
 * True-end dialogue scene driven by back presses: Start sets tecnt to 1 and shows the first
 * dialogue, and each BackBtnAction advances tecnt through steps 1 to 6, hiding the move tool and
 * starting that step's scene change or dialogue. From 7 on, back presses do nothing beyond the
 * base call. The last step fades through a mask change, reveals the result object and holds
 * uiblocker active for 1.5 seconds.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class TrueEndManager : GameManager
{
    public GameObject boytObj01;
    public GameObject girltobj01;
    public GameObject boytobj02;
    public GameObject girltobj02;
    public GameObject boytobj03;
    public GameObject boytobj04;
    public GameObject truemask;
    public TweenAlpha black;
    public TweenAlpha moya;
    public GameObject result;
    public GameObject uiblocker;

    /// <summary>
    /// Step counter: 0 until Start reaches it, then 1 to 7; each case raises it before acting, so a
    /// step cannot repeat.
    /// </summary>
    int tecnt;
    string line_url;

    protected override IEnumerator Start()
    {
        yield return StartCoroutine(base.Start());
        line_url = "http://share.example/line-trueend";
        ui.tool.top.obj.SetActive(false);
        ui.tool.action.obj.SetActive(true);
        ui.tool.move.obj.SetActive(false);
        // The 0.01-second wait runs before tecnt is set, so back presses during base startup and
        // this pause fall into the default case.
        yield return new WaitForSeconds(0.01f);
        tecnt += 1;
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("トゥルーエンドセリフ", 0, true);
        AudioController.PlayMusic("end");
    }

    protected override void StageUpdate()
    {
    }

    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        base.Gimmic(obj3d, obj2d);
        string name_3d = string.Empty;
        string name_2d = string.Empty;
        if (obj3d != null)
        {
            name_3d = obj3d.name;
        }
        if (obj2d != null)
        {
            name_2d = obj2d.name;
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
        base.BackBtnAction();
        switch (tecnt)
        {
            // Dialogue indices used along the path: 14 here, then 18, 25, 31 and 36, each shown on
            // the Up_Text screen.
            case 1:
                tecnt += 1;
                ui.tool.move.obj.SetActive(false);
                UpscreenShow("Up_Text", "upscreen", false);
                TextShow("トゥルーエンドセリフ", 14, true);
                boytObj01.GetComponent<TweenAlpha>().PlayForward();
                girltobj01.GetComponent<TweenAlpha>().PlayForward();
                boytobj02.SetActive(true);
                girltobj02.SetActive(true);
                break;
            case 2:
                tecnt += 1;
                ui.tool.move.obj.SetActive(false);
                StartCoroutine(IGirlTalk());
                break;
            case 3:
                tecnt += 1;
                ui.tool.move.obj.SetActive(false);
                StartCoroutine(IGirlTalk2());
                break;
            case 4:
                tecnt += 1;
                ui.tool.move.obj.SetActive(false);
                // Step 4 runs the scene change with dialogue 31 and step 5 the dialogue 36, so the
                // coroutines run in a different order from their declarations.
                StartCoroutine(ITrueBackMove());
                break;
            case 5:
                tecnt += 1;
                ui.tool.move.obj.SetActive(false);
                StartCoroutine(IGirlNoneTime());
                break;
            case 6:
                tecnt += 1;
                ui.tool.move.obj.SetActive(false);
                StartCoroutine(ILastBack());
                break;
            default:
                break;
        }
    }

    IEnumerator IGirlTalk()
    {
        // The one-second delay separates the back press from the next dialogue.
        yield return new WaitForSeconds(1.0f);
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("トゥルーエンドセリフ", 18, true);
    }

    IEnumerator IGirlTalk2()
    {
        yield return new WaitForSeconds(1.0f);
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("トゥルーエンドセリフ", 25, true);
    }

    IEnumerator IGirlNoneTime()
    {
        yield return new WaitForSeconds(1.0f);
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("トゥルーエンドセリフ", 36, true);
    }

    IEnumerator ITrueBackMove()
    {
        // The object swap happens while the screen is faded out, and the fade-in then reveals it.
        yield return StartCoroutine(ui.fade.FadeOut(2.0f));
        boytobj02.GetComponent<TweenAlpha>().PlayReverse();
        moya.PlayForward();
        yield return new WaitForSeconds(1.0f);
        yield return StartCoroutine(ui.fade.FadeIn(2.0f));
        yield return new WaitForSeconds(1.0f);
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("トゥルーエンドセリフ", 31, true);
    }

    IEnumerator ILastBack()
    {
        // Besides the two 2.0 fades, the explicit waits here add up to 10.5 seconds.
        yield return StartCoroutine(ui.fade.FadeOut(2.0f));
        girltobj02.SetActive(false);
        boytobj02.SetActive(false);
        boytObj01.GetComponent<TweenAlpha>().PlayReverse();
        truemask.SetActive(true);
        moya.PlayReverse();
        yield return new WaitForSeconds(1.5f);
        yield return StartCoroutine(ui.fade.FadeIn(2.0f));
        yield return new WaitForSeconds(2.0f);
        boytObj01.GetComponent<TweenAlpha>().PlayForward();
        boytobj03.SetActive(true);
        yield return new WaitForSeconds(2.5f);
        boytobj03.GetComponent<TweenAlpha>().PlayReverse();
        boytobj04.SetActive(true);
        yield return new WaitForSeconds(3.0f);
        result.SetActive(true);
        // uiblocker is active for 1.5 s right after the result object appears, then turned off.
        uiblocker.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        uiblocker.SetActive(false);
    }

    public void OnLineFriends()
    {
        // Opens the share URL set in Start.
        Application.OpenURL(line_url);
    }
}
