/*
 * Plays stage 2 from its intro to the clear and tests its ten-key keypad, whose five-digit code is
 * 2, 6, 4, 8, 7. Keypad builds one tappable button per digit, each with a TweenScale, and hands in
 * the UnityEvent to fire on success. In the full play that event calls the manager's InputAfter.
 * Press waits 0.2 seconds after each digit so the button tweens can run.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class Stage02Tests : Scene
{
    Manager02.St02Obj st02;
    Manager02.St02UpObj st02up;

    Manager02 Build()
    {
        return Open("Stage02", () => Stage<Manager02>(m =>
        {
            st02 = new Manager02.St02Obj { itemnote1 = Go("Note1"), reitodoor = Go("ReitoDoor", false) };
            st02up = new Manager02.St02UpObj
            {
                itemnote2 = Go("Note2"), cardboardopen = Go("CardboardOpen", false), itemcloth = Go("Cloth"),
                itemkinife = Go("Knife"), knifetop = Go("KnifeTop"), inputdirt_s = Go("DirtS"), inputdirt = Go("Dirt"),
            };
            EngineLoop.Set(m, "st02", st02);
            EngineLoop.Set(m, "st02up", st02up);
        }, "Up_Text", "item_2_knife", "item_2_notes_1", "item_2_notes_2", "item_2_notes_3", "item_2_cloth_1", "item_2_cloth_2"));
    }

    static InputSt02 Keypad(UnityEvent ok)
    {
        InputSt02 input = Add<InputSt02>("InputSt02");
        input.btns = new List<TweenScale>();
        input.btncols = new List<Collider>();
        for (int i = 0; i < 10; i++)
        {
            GameObject b = Tappable("Btn" + i, 0, 0);
            input.btns.Add(b.AddComponent<TweenScale>());
            input.btncols.Add(b.GetComponent<Collider>());
        }
        EngineLoop.Set(input, "okevent", ok);
        return input;
    }

    static void Press(InputSt02 input, params int[] nums)
    {
        foreach (int num in nums)
        {
            input.OnBtn(num);
            EngineLoop.Run(0.2f);
        }
    }

    [Fact]
    public void Stage02_PlaysFromStartToClear()
    {
        Manager02 mana = Build();
        EngineLoop.Run(1.5f);
        Assert.Equal("ステージ02セリフ 0", mana.ui.text.label.text);

        mana.OnItemKnife();
        TapSlot(0);
        mana.OnUpCardBoard();
        Assert.True(st02up.cardboardopen.activeSelf);
        mana.OnUpCardBoard();
        mana.OnItemNote1();
        TapSlot(0);
        mana.OnUpItemNotes();
        Assert.Equal("item_2_notes_3,", mana.item.item_state);
        mana.OnItemCloth();
        // Slot 1 is tapped at x = 200 (100 + 100 × 1).
        TapSlot(1);
        mana.OnUpBottleWater();
        TapSlot(1);
        mana.OnUpInputDirt();
        Assert.False(st02up.inputdirt.activeSelf);
        // After the dirt is used, only the third note page is still held.
        Assert.Equal("item_2_notes_3,", mana.item.item_state);

        // The correct code fires InputAfter through the event, which is expected to show the
        // common success line.
        Press(Keypad(Event(mana.InputAfter)), 2, 6, 4, 8, 7);
        Assert.Equal("共通セリフ 0", mana.ui.text.label.text);
        mana.BackBtnAction();
        EngineLoop.Run(2.1f);
        Assert.True(st02.reitodoor.activeSelf);
        Assert.Equal("ステージ02セリフ 16", mana.ui.text.label.text);

        mana.BackBtnAction();
        Assert.True(LoadsScene("Select"));
        Assert.Equal(1, PlayerPrefs.GetInt("ClearStage2"));
    }

    [Fact]
    public void InputSt02_WrongCodeOnceThenRight()
    {
        int opened = 0;
        InputSt02 input = Keypad(Event(() => opened++));
        Press(input, 2, 6, 4, 8, 1);
        Assert.Equal(0, opened);
        // A wrong fifth digit greys the buttons and turns their colliders off; 0.8 seconds later
        // both are restored.
        Assert.Equal(Color.gray, input.btns[0].GetComponent<SpriteRenderer>().color);
        Assert.False(input.btncols[0].enabled);
        EngineLoop.Run(0.8f);
        Assert.Equal(Color.white, input.btns[0].GetComponent<SpriteRenderer>().color);
        Assert.True(input.btncols[0].enabled);

        Press(input, 2, 6, 4, 8, 7);
        // An extra press after success must not fire the event again, and the buttons stay
        // disabled.
        Press(input, 7);
        Assert.Equal(1, opened);
        Assert.False(input.btncols[0].enabled);
    }
}
