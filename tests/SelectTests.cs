/*
 * Checks the stage-select screen: which stage buttons are enabled, greyed or marked cleared for a
 * given set of ClearStage keys, and that only the first of two navigation presses leads to a load.
 * Select fills every field while the manager is inactive and only then activates it, so the
 * manager sees them all when it wakes.
 */
using UnityEngine;
using Xunit;

public class SelectTests : Scene
{
    static SelectManager Select()
    {
        SelectManager sel = Open("Select", () =>
        {
            SelectManager s = Go("SelectManager", false).AddComponent<SelectManager>();
            s.fade = Add<UI_Fade>("Fade");
            s.clears = new GameObject[8];
            s.gray = new GameObject[8];
            s.stagecols = new Collider2D[8];
            for (int i = 0; i < 8; i++)
            {
                s.clears[i] = Go("Clear" + i, false);
                s.gray[i] = Go("Gray" + i);
                s.stagecols[i] = Add<Collider2D>("StageCol" + i);
                s.stagecols[i].enabled = false;
            }
            s.gameObject.SetActive(true);
            return s;
        });
        EngineLoop.Frame();
        return sel;
    }

    /// <summary>
    /// Each index 0 to 7 is looked up as a digit character, so "013" means indices 0, 1 and 3;
    /// unlocked means the collider is on and the grey cover is off.
    /// </summary>
    static void Shows(SelectManager sel, string unlocked, string cleared)
    {
        for (int i = 0; i < 8; i++)
        {
            Assert.Equal(unlocked.Contains(i.ToString()), sel.stagecols[i].enabled);
            Assert.Equal(unlocked.Contains(i.ToString()), !sel.gray[i].activeSelf);
            Assert.Equal(cleared.Contains(i.ToString()), sel.clears[i].activeSelf);
        }
    }

    [Fact]
    public void Select_ClearKeysUnlockAndStageButtonLoadsItsScene()
    {
        PlayerPrefs.SetInt("ClearStage1", 1);
        PlayerPrefs.SetInt("ClearStage3", 1);
        SelectManager sel = Select();
        // With keys for stages 1 and 3, unlocked indices are expected to be 0, 1 and 3, and clear
        // marks to sit at 0 and 2.
        Shows(sel, "013", "02");
        Assert.Equal("bgm", AudioController.music);

        // Both presses come before any time passes, and only the stage press may lead to a load.
        sel.OnStageBtn(Go("Stage02"));
        sel.OnHomeBtn();
        EngineLoop.Run(2f);
        Assert.Equal(new[] { "Select", "Stage02" }, EngineLoop.loaded);
    }

    [Fact]
    public void Select_NoKeysOnlyStage0_HomeLoadsTitleOnce()
    {
        SelectManager sel = Select();
        Shows(sel, "0", "");
        // Home is pressed first here, so Title loads and the later stage press is ignored.
        sel.OnHomeBtn();
        sel.OnStageBtn(Go("Stage00"));
        EngineLoop.Run(2f);
        Assert.Equal(new[] { "Select", "Title" }, EngineLoop.loaded);
    }
}
