/*
 * Plays stage 4 to its clear and tests the three-dial lock, whose dials step through ten sprites
 * each and wrap around. Dials is shared with the stage 5 tests: it makes n tappable dials off
 * screen at (-100, -100), each with ten sprites, and adds their colliders to the caller's list.
 * The full play builds its manager inline and hooks the black tween's finish to
 * BlackTweenFinished, so the end of that tween reaches the manager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class Stage04Tests : Scene
{
    internal static List<SpriteController> Dials(int n, List<Collider> cols)
    {
        List<SpriteController> dials = new List<SpriteController>();
        for (int i = 0; i < n; i++)
        {
            GameObject go = Tappable("Dial" + i, -100, -100);
            SpriteController dial = go.AddComponent<SpriteController>();
            dial.sprite = new List<Sprite>();
            for (int k = 0; k < 10; k++) dial.sprite.Add(new Sprite());
            dials.Add(dial);
            cols.Add(go.GetComponent<Collider>());
        }
        return dials;
    }

    static InputSt04 Lock(UnityEvent ok)
    {
        InputSt04 input = Add<InputSt04>("InputSt04");
        // The same list is stored as the lock's colliders and then filled by Dials, so btncols and
        // btns line up by index.
        input.btns = Dials(3, input.btncols = new List<Collider>());
        EngineLoop.Set(input, "okevent", ok);
        return input;
    }

    [Fact]
    public void Stage04_PlaysFromStartToClear()
    {
        Manager04.St04Obj st04 = null;
        Manager04 mana = Open("Stage04", () => Stage<Manager04>(m =>
        {
            st04 = new Manager04.St04Obj { master = Go("Master", false), masterback = Go("MasterBack"), shutter = Go("Shutter") };
            EngineLoop.Set(m, "st04", st04);
            EngineLoop.Set(m, "st04up", new Manager04.St04UpObj { itemkey = Go("ItemKey"), itemdiary = Go("ItemDiary") });
            Manager04.St04TweenObj tw = new Manager04.St04TweenObj
            {
                photo = Add<TweenPosition>("Photo"), shutter = Add<TweenPosition>("ShutterTween"),
                scr03 = Add<TweenPosition>("Scr03"), black = Add<TweenAlpha>("Black"),
            };
            tw.black.onFinished.AddListener(m.BlackTweenFinished);
            EngineLoop.Set(m, "st04tween", tw);
        }, "Up_Text", "item_4_key", "item_4_diary", "Up_St04_DiaryOpen", "Up_Scr03_Shutter_Input"));
        EngineLoop.Run(1.5f);
        Assert.Equal("ステージ04セリフ 0", mana.ui.text.label.text);

        mana.OnItemKey();
        TapSlot(0);
        mana.OnUpScr04Shelf();
        // Using the key on the shelf leaves nothing held.
        Assert.Equal(string.Empty, mana.item.item_state);
        mana.OnUpScr04Shelf();
        Assert.True(mana.comm_scr04_shelf[0].activeSelf);
        mana.OnItemDiary();
        TapSlot(0);
        // The first tap selects the diary in slot 0; the second tap on the same slot is expected
        // to show its item view.
        TapSlot(0);
        Assert.Equal("item_4_diary", mana.up_screen.now_up);
        mana.OnUpItemDiary();
        Assert.Equal("ステージ04セリフ 4", mana.ui.text.label.text);

        mana.OnShutterInput();
        InputSt04 input = Lock(Event(mana.InputAfter));
        // From fresh dials this sets 2, 6, 1: two steps on dial 0, six on dial 1 and one on dial
        // 2.
        foreach (int num in new[] { 0, 0, 1, 1, 1, 1, 1, 1, 2 }) input.OnBtn(num);
        Assert.Equal("共通セリフ 0", mana.ui.text.label.text);
        mana.BackBtnAction();
        // The 3.3 seconds cover the camera move, after which the animator reports move2.
        EngineLoop.Run(3.3f);
        Assert.Equal("move2", mana.main_camera.GetComponent<Animator>().state);
        Assert.Equal("ステージ04セリフ 7", mana.ui.text.label.text);
        mana.BackBtnAction();
        Assert.False(st04.shutter.activeSelf);
        mana.BackBtnAction();
        EngineLoop.Run(1f);
        Assert.Equal("ステージ04セリフ 13", mana.ui.text.label.text);
        mana.BackBtnAction();
        Assert.True(LoadsScene("Select"));
        Assert.Equal(1, PlayerPrefs.GetInt("ClearStage4"));
    }

    [Fact]
    public void InputSt04_OpensOnceWhenAllDialsMatch()
    {
        int opened = 0;
        InputSt04 input = Lock(Event(() => opened++));
        // Ten steps bring dial 2 back to 0, so the ten sprites give a wrap of ten.
        for (int i = 0; i < 10; i++) input.OnBtn(2);
        Assert.Equal(0, input.btns[2].GetNowSpriteNum());
        foreach (int num in new[] { 0, 0, 1, 1, 1, 1, 1, 1 }) input.OnBtn(num);
        Assert.Equal(0, opened);
        // Dial 2 goes from 0 to 1, completing 2, 6, 1; none of the earlier settings may open the
        // lock.
        input.OnBtn(2);
        Assert.Equal(1, opened);
        Assert.False(input.btncols[0].enabled);
        // Once the lock is open, further presses are ignored.
        for (int i = 0; i < 10; i++) input.OnBtn(0);
        Assert.Equal(1, opened);
    }
}
