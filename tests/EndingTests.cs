/*
 * Drives each ending scene through the virtual-time engine loop and checks where it leads. Each
 * test builds the scene's objects from plain game objects and tweens, opens it by name, then
 * advances time until a button or text shows and calls the handler that button would call.
 * Script<T> and When carry most of the flow: Script fills a script's fields before it wakes, and
 * When waits for an object to show and then presses. The manager tests record the dialogue number
 * shown at each step and compare it with a fixed sequence. The Result tests check the saved clear
 * mark, the fade colour, the shared address, and which objects outlive the next scene load.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EndingTests : Scene
{
    /// <summary>
    /// The active flag is passed straight to Go, and the new object gets a TweenAlpha.
    /// </summary>
    static TweenAlpha A(string name, bool active = true)
    {
        return Go(name, active).AddComponent<TweenAlpha>();
    }

    /// <summary>
    /// Names get the index as a suffix, so Tweens("Frame", 2) gives Frame0 and Frame1, each on its
    /// own active object.
    /// </summary>
    static List<TweenAlpha> Tweens(string name, int count)
    {
        List<TweenAlpha> list = new List<TweenAlpha>();
        for (int i = 0; i < count; i++) list.Add(A(name + i));
        return list;
    }

    /// <summary> A scene script built inactive, its fields set, then activated. </summary>
    static T Script<T>(System.Action<T> setup) where T : MonoBehaviour
    {
        GameObject go = Go(typeof(T).Name, false);
        T script = go.AddComponent<T>();
        setup(script);
        // Activating comes last because AddComponent on an inactive object skips Awake, so the
        // script only wakes through SetActive once setup has filled its fields.
        go.SetActive(true);
        return script;
    }

    /// <summary> Waits until the object shows, then does what its button would. </summary>
    static void When(GameObject shown, System.Action press)
    {
        // The result of RunUntil is asserted, so a button that never shows fails the test here and
        // the press is never run.
        Assert.True(EngineLoop.RunUntil(() => shown.activeSelf));
        press();
    }

    [Fact]
    public void NormalEnd_TwoTapsLoadTitle()
    {
        NormalEnd end = Open("NormalEnd", () => Script<NormalEnd>(e =>
        {
            e.btn = Go("Btn", false);
            e.fade = A("Fade");
            e.frames = Tweens("Frame", 2);
        }));
        // Each When waits for btn to be active before tapping, and two taps are needed before
        // Title loads.
        When(end.btn, end.OnTapBtn);
        When(end.btn, end.OnTapBtn);
        Assert.True(LoadsScene("Title"));
    }

    [Fact]
    public void NormalEndManager_BackPressesAndBlackTapsShowResult()
    {
        NormalEndManager mana = Open("NormalEnd", () => Stage<NormalEndManager>(m =>
        {
            m.boynObj01 = A("Boy1").gameObject;
            m.girlnobj01 = A("Girl1").gameObject;
            m.boynobj02 = A("Boy2", false).gameObject;
            m.girlnobj02 = Go("Girl2", false);
            m.neobj = Go("Ne", false);
            m.blackbackbtn = Go("BlackBack", false);
            m.result = Go("Result", false);
            m.black = A("Black");
            m.moya = A("Moya");
            List<TweenAlpha> l = Tweens("Label", 5);
            (m.label01, m.label02, m.label03, m.label04, m.label05) = (l[0], l[1], l[2], l[3], l[4]);
        }, "Up_Text"));
        // Gives 1.5 seconds of virtual time before the first step.
        EngineLoop.Run(1.5f);
        List<string> seen = new List<string>();
        // B: a back press once the text shows; T: a black-screen tap once its button shows.
        foreach (char step in "BBBTTTBBT")
        {
            if (step == 'T')
            {
                When(mana.blackbackbtn, mana.OnBlackBackBtn);
                continue;
            }
            Assert.True(EngineLoop.RunUntil(() => mana.ui.text.obj.activeSelf));
            // Cutting the fixed prefix leaves only the dialogue number, which seen collects.
            seen.Add(mana.ui.text.label.text.Replace("ノーマルエンドセリフ ", ""));
            mana.BackBtnAction();
        }
        Assert.True(EngineLoop.RunUntil(() => mana.result.activeSelf));
        // The sequence has five B steps and so five entries: the dialogue numbers on screen at
        // each back press.
        Assert.Equal("0 8 13 16 23", string.Join(" ", seen));
    }

    [Fact]
    public void TrueEnd_ThreeTapsLoadResult()
    {
        TrueEnd end = Open("TrueEnd", () => Script<TrueEnd>(e =>
        {
            e.btn = Go("Btn", false);
            e.fade = A("Fade");
            e.art = A("Art");
            e.frames = Tweens("Frame", 3);
        }));
        // Three waited taps are needed here, against two for NormalEnd.
        for (int i = 0; i < 3; i++) When(end.btn, end.OnTapBtn);
        Assert.True(LoadsScene("Result"));
    }

    [Fact]
    public void TrueEndManager_SixBeatsShowResult()
    {
        TrueEndManager mana = Open("TrueEnd", () => Stage<TrueEndManager>(m =>
        {
            m.boytObj01 = A("Boy1").gameObject;
            m.girltobj01 = A("Girl1").gameObject;
            m.boytobj02 = A("Boy2", false).gameObject;
            m.girltobj02 = Go("Girl2", false);
            m.boytobj03 = A("Boy3", false).gameObject;
            m.boytobj04 = Go("Boy4", false);
            m.truemask = Go("Mask", false);
            m.black = A("Black");
            m.moya = A("Moya");
            m.result = Go("Result", false);
            m.uiblocker = Go("Blocker", false);
        }, "Up_Text"));
        EngineLoop.Run(1.5f);
        List<string> seen = new List<string>();
        for (int i = 0; i < 6; i++)
        {
            Assert.True(EngineLoop.RunUntil(() => mana.ui.text.obj.activeSelf));
            seen.Add(mana.ui.text.label.text.Replace("トゥルーエンドセリフ ", ""));
            mana.BackBtnAction();
        }
        Assert.True(EngineLoop.RunUntil(() => mana.result.activeSelf));
        // Six back presses give the six dialogue numbers, one per beat.
        Assert.Equal("0 14 18 25 31 36", string.Join(" ", seen));
    }

    [Fact]
    public void HalfEnd_TapLoadsStage11()
    {
        HalfEnd end = Open("HalfEnd", () => Script<HalfEnd>(e =>
        {
            e.fade = A("Fade");
            e.btn = Go("Btn", false);
            e.texts = Tweens("Text", 4);
            // This is a TweenPosition on an active object, unlike the other fields, which are
            // tweens or inactive objects.
            e.back = Go("Back").AddComponent<TweenPosition>();
        }));
        When(end.btn, end.OnTapBtn);
        Assert.True(LoadsScene("Stage11"));
    }

    [Fact]
    public void Ending_CaptionsThenResultLoadedAdditively()
    {
        Ending end = Open("Ending", () => Script<Ending>(e =>
        {
            e.maincamera = Go("MainCamera");
            e.label = Go("Label").AddComponent<UILabel>();
            e.oplabels = new List<string>();
            for (int i = 0; i < 25; i++) e.oplabels.Add("caption " + i);
            (e.fade1, e.fade2, e.fade3, e.fade4, e.laugh) = (A("Fade1"), A("Fade2"), A("Fade3"), A("Fade4"), A("Laugh"));
            e.owner = Go("Owner").AddComponent<TweenPosition>();
            e.backobj = Tweens("Back", 6);
            e.scrtap = Go("ScrTap", false);
            e.fade = Add<UI_Fade>("Fade");
            (e.edscr, e.edui, e.audio_ctrl) = (Go("EdScr"), Go("EdUi"), Go("AudioController"));
        }));
        List<int> changes = new List<int>();
        for (int i = 0; i < 25; i++)
        {
            // The action passed to When only checks the caption, and the tap itself is OnTapBtn on
            // the next line, so the caption is read once scrtap shows.
            When(end.scrtap, () => Assert.Equal("caption " + i, end.label.text));
            end.OnTapBtn();
            // A tap after which scrtap is already hidden is logged 1-based. For example, i = 2
            // adds 3. Eight of the 25 taps are expected to do this.
            if (!end.scrtap.activeSelf) changes.Add(i + 1);
        }
        Assert.True(LoadsScene("Result"));
        Assert.Equal(new[] { 3, 4, 6, 8, 11, 12, 23, 25 }, changes);
        // Script<Ending> names its object "Ending" after the type, so finding it active shows it
        // outlived the Result load.
        Assert.NotNull(GameObject.Find("Ending"));
        // Both ending screens must be hidden once the captions are done.
        Assert.False(end.edscr.activeSelf || end.edui.activeSelf);
    }

    static Result ResultScene()
    {
        return Script<Result>(r =>
        {
            r.fade = Add<UI_Fade>("Fade");
            r.cont = A("Cont").gameObject;
            // The Collider2D goes on the same active object that carries the Cont tween.
            r.cont.AddComponent<Collider2D>();
        });
    }

    [Fact]
    public void Result_SavesClearFadesInSharesAndGoesHome()
    {
        Result res = Open("Result", ResultScene);
        // A single frame is enough for the clear mark to be saved and the fade to sit at opaque
        // black.
        EngineLoop.Frame();
        Assert.Equal("クリア", PlayerPrefs.GetString("全Stクリア"));
        Assert.Equal(Color.black, res.fade.i_fade.color);
        // After 6.5 seconds the fade must have reached full transparency.
        EngineLoop.Run(6.5f);
        Assert.Equal(new Color(0, 0, 0, 0), res.fade.i_fade.color);
        res.OnLineFriends();
        // openedURLs keeps every address in order, so one entry shows OnLineFriends opened exactly
        // one.
        Assert.Equal(new[] { "http://share.example/line" }, Application.openedURLs);
        res.OnHome();
        Assert.True(LoadsScene("Title"));
    }

    [Fact]
    public void Result_KeepsEarlierClearMarkAndDropsKeptAudioOnLeaving()
    {
        PlayerPrefs.SetString("全Stクリア", "earlier");
        // Sets the keep flag on AudioController so that it survives the Result load.
        Object.DontDestroyOnLoad(Go("AudioController"));
        Result res = Open("Result", ResultScene);
        EngineLoop.Run(6.5f);
        Assert.NotNull(GameObject.Find("AudioController"));
        res.OnHome();
        Assert.True(LoadsScene("Title"));
        // Once the player goes home, the kept AudioController is gone.
        Assert.Null(GameObject.Find("AudioController"));
        // An existing clear mark is left as it was, not overwritten.
        Assert.Equal("earlier", PlayerPrefs.GetString("全Stクリア"));
    }
}
