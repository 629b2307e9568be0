/*
 * Plays stage 5 by tapping screen positions rather than calling handlers, then tests its two
 * locks. Build lays the tappable parts in a row at y = 500, from the canning at x = 500 to the
 * lock at x = 660, 20 apart. The box's open half starts inactive and the closed half's collider
 * starts off. The number pad is an St05_Input with four digits, answer "2580" and automatic
 * checking, whose clear and faild events call InputClear01 and InputFaild01. Enter turns each
 * character into a digit with c - '0' and waits 0.2 seconds per key.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class Stage05Tests : Scene
{
    Manager05.St05Obj st05;
    Manager05.St05UpObj up;

    Manager05 Build()
    {
        return Open("Stage05", () => Stage<Manager05>(m =>
        {
            st05 = new Manager05.St05Obj
            {
                scr00_cage = Go("Cage"), scr00stair = Go("Stair", false), scr00bedroom = Go("Bedroom", false),
                st05_film_dummy = Go("FilmDummy"), st05_box_dummy = Go("BoxDummy"),
            };
            up = new Manager05.St05UpObj
            {
                st05_box_open = new[] { Tappable("St05_Box_Open", 600, 500, false), Tappable("St05_Box_Close", 620, 500) },
                st05_use_film = Tappable("St05_Use_Film", 560, 500).GetComponent<SpriteRenderer>(),
                up_cageobj = Go("UpCage"), st05_use_canning_2 = Tappable("St05_Use_Canning_2", 540, 500),
                st05_canning = Tappable("St05_Canning", 500, 500), st05_film_box = Tappable("St05_film_Box", 580, 500),
                st05_film = Go("Film"), st05_box = Go("Box"), st05_input_obj = Go("InputObj"),
                st05_input_btn = new GameObject[10], st05_input = Add<St05_Input>("St05_Input"),
            };
            // These three are stored in no field; the test reaches them only by tapping x = 520,
            // 640 and 660.
            Tappable("item_canning_01_col", 520, 500);
            Tappable("St05_Card", 640, 500);
            Tappable("St05_Lock", 660, 500);
            up.up_cageobj.AddComponent<TweenAlpha>();
            up.st05_use_film.enabled = false;
            up.st05_box_open[1].GetComponent<Collider>().enabled = false;
            for (int i = 0; i < 10; i++) up.st05_input_btn[i] = Tappable("Key" + i, -100, -100);
            St05_Input input = up.st05_input;
            input.display_num = new GameObject[4];
            for (int i = 0; i < 4; i++) input.display_num[i] = Tappable("Digit" + i, -200, 0);
            input.answer_text = new[] { "2580" };
            input.input_max = 4;
            input.autocheck = true;
            EngineLoop.Set(input, "clear", Event(m.InputClear01));
            EngineLoop.Set(input, "faild", Event(m.InputFaild01));
            EngineLoop.Set(m, "st05", st05);
            EngineLoop.Set(m, "st05up", up);
            EngineLoop.Set(m, "st05tween", new Manager05.St05TweenObj { st05door = Add<TweenAlpha>("Door") });
        }, "Up_Text", "item_5_canning_1", "item_5_canning_2", "St05_Film_Box", "item_5_box", "item_5_card"));
    }

    static void Enter(Manager05 mana, string code)
    {
        foreach (char c in code)
        {
            mana.InputAction01(c - '0');
            EngineLoop.Run(0.2f);
        }
    }

    [Fact]
    public void Stage05_PlaysFromStartToClear()
    {
        Manager05 mana = Build();
        EngineLoop.Run(1.5f);
        Assert.Equal("ステージ05開始時のセリフ 0", mana.ui.text.label.text);

        EngineLoop.Tap(500, 500);
        // Tapping the canning and then the collider beside it is expected to leave only the second
        // canning held.
        EngineLoop.Tap(520, 500);
        Assert.Equal("item_5_canning_2,", mana.item.item_state);
        EngineLoop.Tap(540, 500);
        EngineLoop.Run(2.1f);
        Assert.True(st05.scr00stair.activeSelf);
        EngineLoop.Tap(580, 500);
        TapSlot(0);
        EngineLoop.Tap(560, 500);
        Assert.True(up.st05_use_film.enabled);
        mana.BackBtnAction();
        // Back returns with the film and the box held, in that order.
        Assert.Equal("item_5_film,item_5_box,", mana.item.item_state);

        // Before the code is entered, tapping the closed box must not open it.
        EngineLoop.Tap(620, 500);
        Assert.False(up.st05_box_open[0].activeSelf);
        // With autocheck on and input_max 4, the fourth digit leads to the check, and the correct
        // code shows the common success line.
        Enter(mana, "2580");
        EngineLoop.Run(2f);
        Assert.Equal("共通セリフ 0", mana.ui.text.label.text);
        EngineLoop.Tap(620, 500);
        Assert.True(up.st05_box_open[0].activeSelf);
        EngineLoop.Tap(640, 500);
        TapSlot(1);
        EngineLoop.Tap(660, 500);
        EngineLoop.Run(1.1f);
        Assert.Equal("ステージ05クリアセリフ 0", mana.ui.text.label.text);
        mana.BackBtnAction();
        Assert.True(LoadsScene("Select"));
        Assert.Equal(1, PlayerPrefs.GetInt("ClearStage5"));
    }

    [Fact]
    public void Locks_WrongCodeOnceThenRight_DialsOnlyOn9476()
    {
        Manager05 mana = Build();
        EngineLoop.Run(1.5f);
        GameObject key = up.st05_input_btn[5];
        // 2581 fails on its fourth digit: the keys go hidden and untappable while the event
        // blocker is up, and one second later they are back with the pad still open.
        Enter(mana, "2581");
        Assert.False(key.GetComponent<SpriteRenderer>().enabled || key.GetComponent<Collider>().enabled);
        Assert.True(mana.ui.event_block.activeSelf);
        EngineLoop.Run(1f);
        Assert.True(key.GetComponent<SpriteRenderer>().enabled && key.GetComponent<Collider>().enabled);
        Assert.True(up.st05_input_obj.activeSelf);
        up.st05_input.autocheck = false;
        // With automatic checking off, the fifth digit goes past input_max 4; the test expects the
        // pad to close after the check, so the entered code still counts as 2580.
        Enter(mana, "25801");
        up.st05_input.TenkeyInput(100);
        Assert.False(up.st05_input_obj.activeSelf);

        int opened = 0;
        InputSt05 dials = Add<InputSt05>("InputSt05");
        dials.btnnums = Stage04Tests.Dials(4, dials.btncols = new List<Collider>());
        EngineLoop.Set(dials, "okevent", Event(() => opened++));
        int[] code = { 9, 4, 7, 5 };
        // Dial d is stepped code[d] times from 0, giving 9, 4, 7, 5, which must not open the lock.
        for (int d = 0; d < 4; d++) for (int i = 0; i < code[d]; i++) dials.OnBtn(d);
        Assert.Equal(0, opened);
        // One more step on the last dial makes 9, 4, 7, 6, which opens the lock and turns that
        // dial's collider off.
        dials.OnBtn(3);
        Assert.Equal(1, opened);
        Assert.False(dials.btncols[3].enabled);
    }
}
