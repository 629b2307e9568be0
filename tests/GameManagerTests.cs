/*
 * Checks the logic the stage managers share: holding and selecting items, the up-screen history,
 * closing text, and blocking taps during events. Stage00 and Stage05 build a stage through
 * Stage<T>, passing up-screen names, and then run 1.5 seconds so the opening state settles.
 * item_state is read as a string of held items, each followed by a comma, and the selected one
 * carries "_u".
 */
using UnityEngine;
using Xunit;

public class GameManagerTests : Scene
{
    static Manager00 Stage00(params string[] screens)
    {
        // The screen names become up screens in the order given, as upscreens[0] for "duck" shows
        // below.
        Manager00 mana = Open("Stage00", () => Stage<Manager00>(m => { }, screens));
        EngineLoop.Run(1.5f);
        return mana;
    }

    static Manager05 Stage05()
    {
        Manager05 mana = Open("Stage05", () => Stage<Manager05>(m => { }, "Up_Text"));
        // The tappable sits at (500, 500), the point the later Tap calls hit.
        Tappable("Scr00Stair", 500, 500);
        EngineLoop.Run(1.5f);
        return mana;
    }

    [Fact]
    public void Stage00_GetDummyHoldsDuckAndShowsIt()
    {
        Manager00 mana = Stage00("duck");
        mana.GetDummy();
        Assert.Equal("duck,", mana.item.item_state);
        Assert.Equal("duck", mana.up_screen.now_up);
        Assert.True(mana.up_screen.upscreens[0].activeSelf);
        // AudioController.played lists sounds in order: the item pickup, then the up screen.
        Assert.Equal(new[] { "itemget", "up" }, AudioController.played);
    }

    [Fact]
    public void Items_SelectByTapViewAndUse()
    {
        Manager00 mana = Stage00("a", "b");
        mana.ItemGet("a");
        mana.ItemGet("b");
        TapSlot(0);
        Assert.Equal("a_u,b,", mana.item.item_state);
        TapSlot(1);
        Assert.Equal("a,b_u,", mana.item.item_state);
        // Tapping the slot that is already selected opens its item view instead of the up screen.
        TapSlot(1);
        Assert.Equal("b", mana.up_screen.now_up);
        Assert.True(mana.up_screen.itemviews[1].activeSelf);
        Assert.False(mana.up_screen.upscreens[1].activeSelf);

        mana.ItemUse("b");
        Assert.Equal("a,", mana.item.item_state);
        TapSlot(0);
        // Slot 1 is empty after b is used, so tapping it leaves a selected.
        TapSlot(1);
        Assert.Equal("a_u,", mana.item.item_state);
        mana.btn.item_limiter = true;
        TapSlot(0);
        // With item_limiter set, tapping the selected slot opens no item view.
        Assert.False(mana.up_screen.itemviews[0].activeSelf);
    }

    [Fact]
    public void UpscreenBack_GoesBackThroughHistory()
    {
        Manager00 mana = Stage00("A", "B");
        mana.UpscreenShow("A");
        mana.UpscreenShow("B");
        Assert.False(mana.up_screen.upscreens[0].activeSelf);
        mana.TextShow("共通セリフ", 4);
        // A single back press both hides the open text and steps back from B to A.
        mana.BackBtnAction();
        Assert.False(mana.ui.text.obj.activeSelf);
        Assert.Equal("A", mana.up_screen.now_up);
        Assert.True(mana.up_screen.upscreens[0].activeSelf);
        Assert.False(mana.up_screen.upscreens[1].activeSelf);
        mana.BackBtnAction();
        Assert.Equal("", mana.up_screen.now_up);
        Assert.False(mana.up_screen.upscreens[0].activeSelf);
    }

    [Fact]
    public void TapBtnAction_ClosesTextThenRunsTextGimmic()
    {
        Manager05 mana = Stage05();
        Assert.Equal("ステージ05開始時のセリフ 0", mana.ui.text.label.text);
        // With no name, TapBtnAction only closes the text and location_index stays 0.
        mana.TapBtnAction();
        Assert.False(mana.ui.text.obj.activeSelf);
        Assert.Equal(0, mana.location_index);
        mana.TextShow("共通セリフ", 20);
        // With the text open, naming Scr00Stair closes the text and also runs that gimmick, which
        // moves to location 1.
        mana.TapBtnAction("Scr00Stair");
        Assert.False(mana.ui.text.obj.activeSelf);
        Assert.Equal(1, mana.location_index);
    }

    [Fact]
    public void EventModeAndUpEventStop_HoldTapsOff()
    {
        Manager05 mana = Stage05();
        mana.ItemGet("a");
        mana.EventMode(true);
        Assert.True(mana.ui.event_block.activeSelf);
        EngineLoop.Tap(500, 500);
        TapSlot(0);
        Assert.Equal(0, mana.location_index);
        // Event mode blocks both the scene tap and the slot tap.
        Assert.Equal("a,", mana.item.item_state);

        mana.EventMode(false);
        Assert.False(mana.ui.event_block.activeSelf);
        mana.UpEventStop(true);
        EngineLoop.Tap(500, 500);
        TapSlot(0);
        Assert.Equal(0, mana.location_index);
        // UpEventStop blocks the scene tap but still lets the slot tap select a.
        Assert.Equal("a_u,", mana.item.item_state);
        mana.UpEventStop(false);
        EngineLoop.Tap(500, 500);
        Assert.Equal(1, mana.location_index);
    }
}
