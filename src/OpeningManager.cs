/*
 * Runs the opening scene on top of GameManager in three back-button steps that opcnt tracks. Start
 * waits for the base setup, sets the tool panels, shows text index 0 and starts ambient music. The
 * first back press moves to Screen_01 and shows text index 5 after 1.5 seconds. The second press
 * starts SceneMove to Stage01.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using Spine;

public class OpeningManager : GameManager
{
    private int opcnt;

    protected override IEnumerator Start()
    {
        yield return StartCoroutine(base.Start());
        ui.tool.top.obj.SetActive(false);
        ui.tool.action.obj.SetActive(true);
        ui.tool.move.obj.SetActive(false);

        yield return new WaitForSeconds(0.01f);
        // Sets opcnt to 1 so that the first back press takes the first branch.
        opcnt++;
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("オープニングセリフ", 0, true);
        AudioController.PlayMusic("bgm_insects");
    }

    protected override void StageUpdate()
    {
    }

    protected override void Gimmic(Transform obj3d = null,Transform obj2d = null)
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
        // The base action always runs first. Once opcnt reaches 3, only the base action remains.
        base.BackBtnAction();
        if (opcnt == 1)
        {
            opcnt++;
            LocationMove("Screen_01");
            ui.tool.move.obj.SetActive(false);
            StartCoroutine(IEventStop());
        }
        else if (opcnt == 2)
        {
            opcnt++;
            ui.tool.move.obj.SetActive(false);
            StartCoroutine(SceneMove("Stage01"));
        }
    }

    private IEnumerator IEventStop()
    {
        // Waits so that the location move finishes before the next text appears.
        yield return new WaitForSeconds(1.5f);
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("オープニングセリフ", 5, true);
    }
}
