/*
 * Minimal stage manager that defers to GameManager, showing the move tool once the base startup
 * coroutine has finished.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Manager00 : GameManager
{
    protected override IEnumerator Start()
    {
        yield return StartCoroutine(base.Start());
        ui.tool.move.obj.SetActive(true);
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

    /// <summary>
    /// Empty override: the base LocationEvent is not called for this stage.
    /// </summary>
    public override void LocationEvent(int screen_num)
    {
    }

    public override void TapBtnAction(string text_gimmic = "")
    {
        // Always forwards an empty string, whatever text_gimmic was passed.
        base.TapBtnAction(string.Empty);
    }

    public override void BackBtnAction()
    {
        base.BackBtnAction();
    }

    public void GetDummy()
    {
        // Gives the duck item and shows it on the upper screen.
        ItemGet("duck", false, true);
        UpscreenShow("duck", "upscreen", true);
    }
}
