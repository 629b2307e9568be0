/*
 * Tests the title screen through a built scene: Title builds it and finds its TitleManager, and
 * Menu waits for the buttons to finish fading in before a test presses them. The tests check which
 * scene Start loads on the first and a later opening, the privacy link, a panel that holds back
 * the menu and music until closed, and the one-jump-at-a-time rule for Boku.
 */
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class TitleTests : Scene
{
    static TitleManager Title()
    {
        return Open("Title", () =>
        {
            TitleScene.Build();
            return GameObject.Find("TitleManager").GetComponent<TitleManager>();
        });
    }

    static TitleManager Menu(UnityAction cautionFinished = null)
    {
        TitleManager title = Title();
        // The listener is added before waiting, so it counts every finish of the caution during
        // the fade-in.
        if (cautionFinished != null) title.caution.onFinished.AddListener(cautionFinished);
        // Fails the test if btns.value has not reached 1 within 15 seconds of engine time.
        Assert.True(EngineLoop.RunUntil(() => title.btns.value == 1f, 15f));
        return title;
    }

    [Fact]
    public void Title_MenuThenStartOpensOpenningFirstThenSelect()
    {
        int cautions = 0;
        TitleManager title = Menu(() => cautions++);
        // The caution notice played forward and back before the menu.
        Assert.Equal(2, cautions);
        Assert.Equal(0f, title.caution.value);
        Assert.Equal("bgm", AudioController.music);
        Assert.False(title.block.activeSelf);
        title.OnStartBtn();
        Assert.True(LoadsScene("Openning"));

        // On the second opening no caution finishes are counted, and Start goes to Select instead
        // of Openning.
        Menu(() => cautions++).OnStartBtn();
        Assert.Equal(2, cautions);
        Assert.True(LoadsScene("Select"));
    }

    [Fact]
    public void Title_SelectButtonAndPrivacyLink()
    {
        TitleManager title = Menu();
        title.OnPrivacy();
        Assert.Single(Application.openedURLs, u => u.EndsWith("privacypolicy.html"));
        Assert.True(AdInterstitial.IsExclusion);
        title.OnSelectBtn();
        Assert.True(LoadsScene("Select"));
    }

    [Fact]
    public void Title_PanelOnHoldsMenuUntilClosed()
    {
        // These are set before Title, so the panel is already up when the scene opens, with no
        // music and the buttons still hidden behind block.
        Act.ActData.settings["actadrate"] = "10";
        PlayerPrefs.SetString("初回起動", "起動");
        TitleManager title = Title();
        EngineLoop.Run(10f);
        Assert.Null(AudioController.music);
        Assert.True(title.block.activeSelf);
        Assert.Equal(0f, title.btns.value);
        Assert.True(title.actpackage.ViewStat);

        title.OnActPackageClose();
        EngineLoop.Run(4f);
        Assert.False(title.actpackage.ViewStat);
        Assert.Equal("bgm", AudioController.music);
        Assert.Equal(1f, title.btns.value);
        Assert.False(title.block.activeSelf);
    }

    [Fact]
    public void TitleBoku_JumpsOnceUntilAnimaEnd()
    {
        Animator boku = Tappable("Boku", 0, 0).AddComponent<Animator>();
        TitleBoku title = Add<TitleBoku>("TitleBoku");
        title.boku = boku;
        title.OnBoku();
        Assert.Equal("jump", boku.state);
        Assert.False(boku.GetComponent<Collider>().enabled);
        // Clearing state shows whether the next tap starts a jump; it must not until BokuAnimaEnd
        // re-enables the collider.
        boku.state = null;
        title.OnBoku();
        Assert.Null(boku.state);

        title.BokuAnimaEnd();
        Assert.Equal("wait", boku.state);
        Assert.True(boku.GetComponent<Collider>().enabled);
        title.OnBoku();
        Assert.Equal("jump", boku.state);
    }
}
