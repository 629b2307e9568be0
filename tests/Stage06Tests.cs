/*
 * Plays stage 6 by tapping positions, then tests its toggle pad and its dial lock. The helpers
 * place parts by role: Top at y = 500 for the stage's tappable objects, Sprites at y = 800 for
 * finger and dial sprites with a start frame, and Buttons in a row at y = 300 from x = 100, 50
 * apart. Build gives the manager the finger answer "210", meat tweens that start and end in place,
 * a key tween and an St06_Input with answer true, false, true. The door tween is kept in a field
 * so the toggle test can read its value.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class Stage06Tests : Scene
{
    Manager06.St06UpObj st06up;
    TweenAlpha door;

    /// <summary>
    /// col sets whether the collider starts enabled; Tappable has already added the collider and
    /// the SpriteRenderer.
    /// </summary>
    static GameObject Top(string name, float x, bool col = true, bool active = true)
    {
        GameObject go = Tappable(name, x, 500, active);
        go.GetComponent<Collider>().enabled = col;
        return go;
    }

    static T Tween<T>(string name, float x, bool col = true) where T : UITweener
    {
        return Top(name, x, col).AddComponent<T>();
    }

    static SpriteController Sprites(string name, float x, int num, bool active = true, int count = 3)
    {
        SpriteController sc = Tappable(name, x, 800, active).AddComponent<SpriteController>();
        sc.sprite = new List<Sprite>();
        for (int i = 0; i < count; i++) sc.sprite.Add(new Sprite());
        // now_num is the frame the controller starts on; the dial test passes five frames and
        // starts each dial at 0.
        EngineLoop.Set(sc, "now_num", num);
        return sc;
    }

    static GameObject[] Buttons(string name, int count)
    {
        GameObject[] btns = new GameObject[count];
        for (int i = 0; i < count; i++) btns[i] = Tappable(name + i, 100 + 50 * i, 300);
        return btns;
    }

    Manager06 Build()
    {
        return Open("Stage06", () => Stage<Manager06>(m =>
        {
            m.finger_answer = "210";
            TweenPosition[] meats =
            {
                Tween<TweenPosition>("scr04_pork", 100), Tween<TweenPosition>("scr04_chicken", 150),
                Tween<TweenPosition>("scr04_meat", 200, false),
            };
            // from and to are the same, so these meat pieces stay where they are when their tweens
            // play.
            foreach (TweenPosition t in meats) t.from = t.to = t.transform.position;
            TweenPosition key = Tween<TweenPosition>("St06_Key", 400, false);
            key.from = key.transform.position;
            // The key slides from x = 400 to x = 420 in 0.5 seconds, and x = 420 is where the play
            // later taps to take it.
            key.to = new Vector3(420, 500);
            key.duration = 0.5f;
            St06_Input input = Add<St06_Input>("St06_Input");
            input.toggle_obj = Buttons("Toggle", 3);
            // The toggle sprites start hidden; the expected answer turns on indices 0 and 2.
            foreach (GameObject t in input.toggle_obj) t.GetComponent<SpriteRenderer>().enabled = false;
            input.answer = new[] { true, false, true };
            EngineLoop.Set(input, "clear", Event(m.InputClear01));
            EngineLoop.Set(input, "faild", Event(m.InputFaild01));
            st06up = new Manager06.St06UpObj
            {
                st06_meat_move = meats, st06_fook = Top("St06_Fook", 250, false), st06_ring = Top("St06_Ring", 300),
                st06_use_ring = Top("St06_Use_Ring", 350),
                st06_finger = new[] { Sprites("Finger0", 100, 0, false), Sprites("Finger1", 150, 1), Sprites("Finger2", 200, 2) },
                st06_key = key.gameObject,
                scr04_shelftop_open = new[] { Top("scr04_shelftop_open", 450, true, false), Top("scr04_shelftop_close", 450, false) },
                st06_lock = Top("St06_Lock", 500), st06_detergent = Top("St06_Detergent", 550),
                st06_dirt = Tween<TweenAlpha>("St06_Dirt", 600).gameObject, st06_input = input,
                st06_input_obj = Top("St06_InputObj", 700, false), st06_input_btn = Buttons("InputBtn", 3),
                st06_check_btn = Tappable("CheckBtn", 300, 300),
            };
            EngineLoop.Set(m, "st06", new Manager06.St06Obj
            {
                st06_finger_dummy = new[] { Sprites("Dummy0", 300, 0, false), Sprites("Dummy1", 350, 1), Sprites("Dummy2", 400, 2) },
                st06_key_dummy = Go("KeyDummy"),
            });
            EngineLoop.Set(m, "st06up", st06up);
            EngineLoop.Set(m, "st06tween", new Manager06.St06TweenObj { st06door = door = Add<TweenAlpha>("Door") });
        }, "Up_Text", "item_6_hook_2", "item_6_ring_2", "item_6_key", "item_6_detergent"));
    }

    /// <summary>
    /// Taps the y = 500 row at x, then runs the loop for wait seconds, zero by default.
    /// </summary>
    static void TapTop(float x, float wait = 0f)
    {
        EngineLoop.Tap(x, 500);
        EngineLoop.Run(wait);
    }

    [Fact]
    public void Stage06_PlaysFromStartToClear()
    {
        Manager06 mana = Build();
        EngineLoop.Run(1.5f);
        Assert.Equal("ステージ06開始時のセリフ 0", mana.ui.text.label.text);
        Assert.Equal("bgm", AudioController.music);

        // The pork at 100 and the meat at 200 each get 1.2 seconds; the meat's collider starts off
        // and is expected to be on by the second tap.
        TapTop(100, 1.2f);
        TapTop(200, 1.2f);
        TapTop(250);
        Assert.Equal("item_6_hook_2", mana.up_screen.now_up);
        TapTop(300);
        TapTop(350);
        Assert.Equal("ステージ06セリフ 4", mana.ui.text.label.text);
        Assert.Equal(string.Empty, mana.item.item_state);

        // After these two calls and 2.2 seconds, the fingers are expected to match "210" and the
        // key to have moved to x = 420.
        mana.ChangeFinger(0);
        mana.ChangeFinger(2);
        EngineLoop.Run(2.2f);
        TapTop(420);
        Assert.Equal("item_6_key,", mana.item.item_state);
        TapTop(500, 1.6f);
        Assert.Equal("共通セリフ 0", mana.ui.text.label.text);
        // Both shelf-top halves sit at x = 450, with the open half inactive and the closed half's
        // collider off at the start; after the lock is opened, this tap must open the shelf.
        TapTop(450);
        Assert.True(st06up.scr04_shelftop_open[0].activeSelf);
        TapTop(550);
        TapSlot(0);
        TapTop(600, 2.1f);
        Assert.Equal("ステージ06セリフ 2", mana.ui.text.label.text);
        Assert.True(st06up.st06_input_obj.GetComponent<Collider>().enabled);

        // Toggling 0 and 2 from all off gives true, false, true, which is the stored answer.
        mana.InputAction01(0);
        EngineLoop.Run(0.2f);
        mana.InputAction01(2);
        EngineLoop.Run(0.2f);
        mana.InputCheck01();
        EngineLoop.Run(1.2f);
        Assert.Equal("ステージ06クリアセリフ 0", mana.ui.text.label.text);

        mana.BackBtnAction();
        Assert.True(LoadsScene("Select"));
        Assert.Equal(1, PlayerPrefs.GetInt("ClearStage6"));
    }

    [Fact]
    public void St06Input_WrongTogglesOnceThenRight()
    {
        Manager06 mana = Build();
        EngineLoop.Run(1.5f);
        // Any toggle briefly disables the pad buttons, and 0.2 seconds later they are back.
        mana.InputAction01(1);
        Assert.False(st06up.st06_input_btn[2].GetComponent<Collider>().enabled);
        EngineLoop.Run(0.2f);
        Assert.True(st06up.st06_input_btn[2].GetComponent<Collider>().enabled);
        // With only toggle 1 on the check fails: the blocker is up for about a second, and the
        // text window closes along with it.
        mana.InputCheck01();
        EngineLoop.Run(0.2f);
        Assert.True(mana.ui.event_block.activeSelf);
        EngineLoop.Run(1f);
        Assert.False(mana.ui.event_block.activeSelf);
        Assert.False(mana.ui.text.obj.activeSelf);

        // Pressing 1 again turns it off and leaves 0 and 2 on, the right answer; the door tween
        // must not have started before the check.
        foreach (int num in new[] { 1, 0, 2 })
        {
            mana.InputAction01(num);
            EngineLoop.Run(0.2f);
        }
        Assert.Equal(0f, door.value);
        mana.InputCheck01();
        EngineLoop.Run(2f);
        Assert.True(door.value > 0f);
        Assert.Equal("ステージ06クリアセリフ 0", mana.ui.text.label.text);
    }

    [Fact]
    public void InputSt06_DialsWrapAndWrongOnceThenRight()
    {
        Manager06 mana = Build();
        EngineLoop.Run(1.5f);
        // The dial lock has three five-frame dials starting at 0, an OK button at (300, 800) and a
        // cross mark that starts hidden.
        InputSt06 dial = Add<InputSt06>("InputSt06");
        dial.mana = mana;
        dial.btns = new List<SpriteController>();
        dial.btncols = new List<Collider>();
        for (int i = 0; i < 3; i++)
        {
            dial.btns.Add(Sprites("Dial" + i, 100 + 50 * i, 0, true, 5));
            dial.btncols.Add(dial.btns[i].GetComponent<Collider>());
        }
        dial.okbtn = Tappable("OkBtn", 300, 800);
        dial.batsu = Go("Batsu", false);
        int opened = 0;
        EngineLoop.Set(dial, "okevent", Event(() => opened++));
        // The action tool button is turned off first, so the test can see a failed check turn it
        // back on.
        mana.ui.tool.action.obj.SetActive(false);

        // Five steps on a five-frame dial wrap it back to frame 0.
        for (int i = 0; i < 5; i++) dial.OnBtn(0);
        Assert.Same(dial.btns[0].sprite[0], dial.btns[0].GetComponent<SpriteRenderer>().sprite);
        dial.OnOkBtn();
        Assert.True(dial.batsu.activeSelf);
        Assert.False(dial.btncols[2].enabled);
        EngineLoop.Run(0.6f);
        Assert.False(dial.batsu.activeSelf);
        Assert.True(dial.btncols[2].enabled && dial.okbtn.GetComponent<Collider>().enabled);
        Assert.True(mana.ui.tool.action.obj.activeSelf);

        // From all zeros this sets 3, 2, 4, which opens the lock; the second OK press must neither
        // fire again nor show the cross.
        foreach (int num in new[] { 0, 0, 0, 1, 1, 2, 2, 2, 2 }) dial.OnBtn(num);
        dial.OnOkBtn();
        dial.OnOkBtn();
        Assert.Equal(1, opened);
        Assert.False(dial.batsu.activeSelf);
    }
}
