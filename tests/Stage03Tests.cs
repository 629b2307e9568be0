/*
 * Plays stage 3 to its clear and tests the five-button keypad, whose order is 4, 2, 3, 1, 0. The
 * up-screen list reuses the item_1_key view name alongside stage 3's own views. Press waits 0.25
 * seconds between buttons. The full play goes from the David figure and photo through breaking the
 * ice, the apparatus keypad, the flower bowl and the door, then back to Select.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class Stage03Tests : Scene
{
    Manager03.St03Obj st03;
    Manager03.St03UpObj st03up;

    Manager03 Build()
    {
        return Open("Stage03", () => Stage<Manager03>(m =>
        {
            st03 = new Manager03.St03Obj { itemdavid = Go("David") };
            st03up = new Manager03.St03UpObj
            {
                itempohto = Go("Photo"), flowerout = Go("FlowerOut", false), itemkey = Go("Key"), itempick = Go("Pick"),
                apparatuslid = Go("Lid"), itemscoop = Go("Scoop"), boxopen = Go("Box"),
                iceob = new List<GameObject> { Go("Ice0"), Go("Ice1"), Go("Ice2") },
            };
            EngineLoop.Set(m, "st03", st03);
            EngineLoop.Set(m, "st03up", st03up);
        }, "Up_Text", "item_3_david", "item_3_photo_1", "item_3_ice_pick", "Up_Scr02_apparatus",
           "Up_Scr02_apparatus_Input", "item_3_scoop", "item_1_key"));
    }

    static InputSt03 Keypad(UnityEvent ok)
    {
        InputSt03 input = Add<InputSt03>("InputSt03");
        input.btns = new List<SpriteRenderer>();
        input.btncols = new List<Collider>();
        for (int i = 0; i < 5; i++)
        {
            GameObject b = Tappable("Btn" + i, 0, 0);
            input.btns.Add(b.GetComponent<SpriteRenderer>());
            input.btncols.Add(b.GetComponent<Collider>());
        }
        EngineLoop.Set(input, "okevent", ok);
        return input;
    }

    static void Press(InputSt03 input, params int[] nums)
    {
        foreach (int num in nums)
        {
            input.OnBtn(num);
            EngineLoop.Run(0.25f);
        }
    }

    [Fact]
    public void Stage03_PlaysFromStartToClear()
    {
        Manager03 mana = Build();
        EngineLoop.Run(1.5f);
        Assert.Equal("ステージ03セリフ 0", mana.ui.text.label.text);

        mana.OnDavid();
        mana.OnUpDavid();
        // After the two David taps both the figure and the photo are held, in that order.
        Assert.Equal("item_3_david,item_3_photo_1,", mana.item.item_state);
        mana.OnItemIcePick();
        // Slot 2 is tapped at x = 300; it holds the ice pick, the third item taken.
        TapSlot(2);
        // Four taps on the box break the ice; afterwards the last ice piece is hidden, the box is
        // open and the pick has left item_state.
        for (int i = 0; i < 4; i++) mana.OnUpScr02Box();
        Assert.False(st03up.iceob[2].activeSelf);
        Assert.True(st03up.boxopen.activeSelf);
        Assert.Equal("item_3_david,item_3_photo_1,", mana.item.item_state);

        // The apparatus screen is shown by a direct call rather than by a tap, before its keypad
        // runs.
        mana.UpscreenShow("Up_Scr02_apparatus");
        mana.OnUpApparatus();
        Press(Keypad(Event(mana.InputAfter)), 4, 2, 3, 1, 0);
        EngineLoop.Run(1.4f);
        Assert.Equal("Up_Scr02_apparatus", mana.up_screen.now_up);
        Assert.False(st03up.apparatuslid.activeSelf);

        mana.OnItemScoop();
        TapSlot(2);
        mana.OnUpBowl();
        Assert.True(st03up.flowerout.activeSelf);
        mana.OnItemKey();
        TapSlot(2);
        mana.OnUpDoor();
        Assert.Equal("共通セリフ 0", mana.ui.text.label.text);
        mana.BackBtnAction();
        // The first Back after the door replaces the common line with the stage's clear line; the
        // second one leaves the stage.
        Assert.Equal("ステージ03セリフ 19", mana.ui.text.label.text);

        mana.BackBtnAction();
        Assert.True(LoadsScene("Select"));
        Assert.Equal(1, PlayerPrefs.GetInt("ClearStage3"));
    }

    [Fact]
    public void InputSt03_WrongCodeOnceThenRight()
    {
        int opened = 0;
        InputSt03 input = Keypad(Event(() => opened++));
        Press(input, 4, 2, 3, 0, 1);
        Assert.Equal(0, opened);
        // A wrong order greys the buttons and disables them for less than 0.6 seconds.
        Assert.Equal(Color.gray, input.btns[0].color);
        Assert.False(input.btncols[0].enabled);
        EngineLoop.Run(0.6f);
        Assert.Equal(Color.white, input.btns[0].color);
        Assert.True(input.btncols[0].enabled);

        Press(input, 4, 2, 3, 1, 0);
        // Pressing again after success must not fire the event a second time.
        Press(input, 0);
        Assert.Equal(1, opened);
        Assert.False(input.btncols[0].enabled);
    }
}
