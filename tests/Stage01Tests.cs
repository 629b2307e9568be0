/*
 * Plays stage 1 end to end through the manager's tap handlers, then checks the four-button order
 * puzzle on its own. Build gives the manager its item, up-screen and door-tween groups before
 * Stage activates it. Each name after the builder becomes one up screen and one item view. Time
 * passes only through EngineLoop.Run, so each wait has to cover the fade or animation before the
 * next check.
 */
using UnityEngine;
using Xunit;

public class Stage01Tests : Scene
{
    Manager01.St01Obj st01;
    Manager01.St01UpObj st01up;

    Manager01 Build()
    {
        return Open("Stage01", () => Stage<Manager01>(m =>
        {
            st01 = new Manager01.St01Obj { boneobj = Go("BoneObj", false), itembag = Go("ItemBag"), itemdish = Go("ItemDish") };
            st01up = new Manager01.St01UpObj
            {
                itemdish = Go("UpItemDish"), usebone = Go("UseBone", false), itemkey = Go("ItemKey"),
                bagopen = Go("BagOpen", false), dish1 = Go("Dish1"), dish2 = Go("Dish2", false),
            };
            EngineLoop.Set(m, "st01", st01);
            EngineLoop.Set(m, "st01up", st01up);
            EngineLoop.Set(m, "st01tween", new Manager01.St01TweenObj { door = Add<TweenAlpha>("Door") });
        }, "Up_Text", "item_1_item_bone", "item_1_dish_1", "item_1_dish_2", "item_1_bag", "item_1_key"));
    }

    [Fact]
    public void Stage01_PlaysFromStartToClear()
    {
        Manager01 mana = Build();
        EngineLoop.Run(1.5f);
        Assert.Equal("ステージ01セリフ 0", mana.ui.text.label.text);
        Assert.Equal("bgm", AudioController.music);

        mana.OnDeadBone();
        // Slot 0 sits at x = 100, y = 100 (100 + 100 × 0), inside the 90 × 90 collider Stage gives
        // that slot, so this tap selects the bone just picked up.
        TapSlot(0);
        Assert.Contains("item_1_item_bone_u", mana.item.item_state);
        mana.OnItemDish();
        EngineLoop.Run(1.1f);
        Assert.Equal("item_1_dish_1", mana.up_screen.now_up);
        mana.OnUpItemDish();
        mana.OnUpItemDish();
        // item_state lists the held items, each one followed by a comma.
        Assert.Equal("item_1_dish_2,", mana.item.item_state);
        mana.OnItemBag();
        TapSlot(0);
        mana.OnUpItemBag();
        Assert.True(st01up.bagopen.activeSelf);
        Assert.Equal("move2", mana.main_camera.GetComponent<Animator>().state);

        mana.BackBtnAction();
        EngineLoop.Run(2.1f);
        Assert.True(st01.boneobj.activeSelf);
        mana.OnItemKey();
        TapSlot(0);
        mana.OnUpDoor();
        EngineLoop.Run(2.6f);
        Assert.Equal("ステージ01セリフ 13", mana.ui.text.label.text);

        mana.BackBtnAction();
        // LoadsScene keeps running the loop until Select is the latest loaded scene, giving up
        // after 30 seconds by default.
        Assert.True(LoadsScene("Select"));
        Assert.Equal(1, PlayerPrefs.GetInt("ClearStage1"));
    }

    [Fact]
    public void InputSt01_WrongOrderOnceThenRight()
    {
        Manager01 mana = Build();
        EngineLoop.Run(1.5f);
        InputSt01 input = Add<InputSt01>("InputSt01");
        input.mana = mana;
        input.btns = new System.Collections.Generic.List<SpriteRenderer>();
        input.btncol = new System.Collections.Generic.List<Collider>();
        for (int i = 0; i < 4; i++)
        {
            GameObject b = Tappable("Btn" + i, 0, 0);
            b.GetComponent<SpriteRenderer>().enabled = false;
            input.btns.Add(b.GetComponent<SpriteRenderer>());
            input.btncol.Add(b.GetComponent<Collider>());
        }
        int opened = 0;
        EngineLoop.Set(input, "okevent", Event(() => opened++));
        // The first four presses are the wrong order; the last four are the right one and open the
        // door.
        foreach (int num in new[] { 0, 1, 2, 3, 1, 3, 2, 0 })
        {
            input.OnBtn(num);
            EngineLoop.Run(0.5f);
            // This check fires whenever 3 is pressed before the door opens, which here is the
            // fourth and the sixth press, so the text left by the failed first round must still be
            // showing after the sixth.
            if (opened == 0 && num == 3) Assert.Equal("共通セリフ 4", mana.ui.text.label.text);
        }
        Assert.Equal(1, opened);
        Assert.False(input.btncol[0].enabled);
    }
}
