/*
 * Walks both forms of the opening to Stage01. The Openning script must show its 28 captions in
 * order, one per tap, and leave no music playing. OpeningManager must play bgm_insects, move to
 * location 1 on the first back press, and load Stage01 on the second.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class OpeningTests : Scene
{
    [Fact]
    public void Openning_CaptionsThenStage01()
    {
        Openning op = Open("Openning", () =>
        {
            // Built inactive and activated only after every field is set, so the script starts
            // with its fields filled.
            Openning o = Go("Openning", false).AddComponent<Openning>();
            o.maincamera = Go("MainCamera");
            o.maincamera.AddComponent<Animator>();
            o.label = Add<UILabel>("Label");
            o.oplabels = new List<string>();
            for (int i = 0; i < 28; i++) o.oplabels.Add("c" + i);
            o.fade1 = Add<TweenAlpha>("Fade1");
            o.fade2 = Add<TweenAlpha>("Fade2");
            o.tree1 = Add<TweenPosition>("Tree1");
            o.tree2 = Add<TweenPosition>("Tree2");
            o.backobj = new List<TweenAlpha>();
            for (int i = 0; i < 8; i++)
            {
                o.backobj.Add(Add<TweenAlpha>("Back" + i));
                o.backobj[i].gameObject.AddComponent<TweenScale>();
            }
            o.scrtap = Go("ScrTap", false);
            o.fade = Add<UI_Fade>("Fade");
            o.gameObject.SetActive(true);
            return o;
        });
        for (int i = 0; i < 28; i++)
        {
            // Waits up to 10 seconds of virtual time for each caption's tap area to show.
            Assert.True(EngineLoop.RunUntil(() => op.scrtap.activeSelf, 10f));
            Assert.Equal("c" + i, op.label.text);
            op.OnTapBtn();
        }
        Assert.True(LoadsScene("Stage01"));
        // No music remains once the opening ends.
        Assert.Null(AudioController.music);
    }

    [Fact]
    public void OpeningManager_BackPressesThenStage01()
    {
        OpeningManager mana = Open("Opening", () => Stage<OpeningManager>(m => { }, "Up_Text"));
        EngineLoop.Run(1.5f);
        Assert.Equal("オープニングセリフ 0", mana.ui.text.label.text);
        Assert.Equal("bgm_insects", AudioController.music);

        mana.BackBtnAction();
        Assert.True(mana.locations[1].activeSelf);
        // The first back press moves to location 1 and shows it.
        Assert.Equal(1, mana.location_index);
        EngineLoop.Run(1.6f);
        // 1.6 seconds later the text has reached dialogue 5.
        Assert.Equal("オープニングセリフ 5", mana.ui.text.label.text);
        mana.BackBtnAction();
        Assert.True(LoadsScene("Stage01"));
    }
}
