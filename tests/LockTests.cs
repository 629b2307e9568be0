/*
 * Checks the lock and keyboard gimmicks. Number buttons step through sprites, OK fires its event
 * once for the right code, and typed answers are trimmed of spaces, full-width spaces and newlines
 * before they are compared. EngineLoop.Set places events built by Event into the named fields, and
 * each listener counts or records what fired.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LockTests : Scene
{
    [Fact]
    public void InputSt07_WrongCodeThenRightOpensOnce()
    {
        InputSt07 input = Add<InputSt07>("InputSt07");
        input.btnnums = new List<SpriteController>();
        input.btncols = new List<Collider>();
        for (int i = 0; i < 4; i++)
        {
            GameObject b = Tappable("Num" + i, 0, 0);
            SpriteController num = b.AddComponent<SpriteController>();
            num.sprite = new List<Sprite> { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
            input.btnnums.Add(num);
            input.btncols.Add(b.GetComponent<Collider>());
        }
        int opened = 0;
        // The okevent listener counts how many times the lock opened.
        EngineLoop.Set(input, "okevent", Event(() => opened++));
        input.OnOkBtn();
        // OK with nothing entered opens nothing.
        Assert.Equal(0, opened);
        foreach (int num in new[] { 0, 1, 1, 1, 2, 3, 3, 3, 3 }) input.OnBtn(num);
        // Three taps on button 1 move it from sprite 0 to sprite 3.
        Assert.Equal(input.btnnums[1].sprite[3], input.btnnums[1].GetComponent<SpriteRenderer>().sprite);
        input.OnOkBtn();
        input.OnOkBtn();
        // The second OK fires no second open.
        Assert.Equal(1, opened);
        // Once the lock opens, the number buttons' colliders are turned off, as button 3's shows.
        Assert.False(input.btncols[3].enabled);
    }

    [Fact]
    public void KeyboardSt07_AnswerAOrBOrFail()
    {
        Gimmic_Keyboard_St07 key = Add<Gimmic_Keyboard_St07>("Keyboard");
        key.input_label = key.gameObject.AddComponent<UILabel>();
        key.init_text = "????";
        key.answer_textA = new[] { "A" };
        // B's list also holds "A", yet the "A" input fires only clearA, so the A answers are
        // checked first.
        key.answer_textB = new[] { "B", "A" };
        List<string> got = new List<string>();
        EngineLoop.Set(key, "clearA", Event(() => got.Add("A")));
        EngineLoop.Set(key, "clearB", Event(() => got.Add("B")));
        EngineLoop.Set(key, "faild", Event(() => got.Add("x")));
        foreach (string text in new[] { "A \n", "B　", "C" })
        {
            key.input_label.text = text;
            key.TextInput(text);
            key.TextCheck();
        }
        Assert.Equal(new[] { "A", "B", "x" }, got);
        // After each check the label returns to init_text.
        Assert.Equal("????", key.input_label.text);
    }

    [Fact]
    public void Keyboard_WrongAnswerClearsThenTrimmedRightClears()
    {
        Gimmic_Keyboard key = Add<Gimmic_Keyboard>("Keyboard");
        key.input_label = key.gameObject.AddComponent<UILabel>();
        key.input = key.gameObject.AddComponent<UIInput>();
        key.init_text = "????";
        key.answer_text = new[] { "ねこ" };
        int clear = 0, faild = 0;
        EngineLoop.Set(key, "clear", Event(() => clear++));
        EngineLoop.Set(key, "faild", Event(() => faild++));
        key.input.value = key.input_label.text = "いぬ";
        key.TextInput("いぬ");
        key.TextCheck();
        Assert.Equal((0, 1), (clear, faild));
        // A wrong answer empties both the input value and the label.
        Assert.Equal("", key.input.value + key.input_label.text);
        key.TextInput("ねこ　 \n");
        key.TextCheck();
        // The trailing full-width space, space and newline are trimmed, so the input counts as the
        // answer.
        Assert.Equal((1, 1), (clear, faild));
    }

    [Fact]
    public void NameKeyboard_SavesNameOrDefault()
    {
        Name_KeyBoard key = Add<Name_KeyBoard>("NameKeyboard");
        key.input_label = key.gameObject.AddComponent<UILabel>();
        int ok = 0;
        EngineLoop.Set(key, "Ok", Event(() => ok++));
        key.TextCheck();
        // Checking with nothing typed saves the default name.
        Assert.Equal("名無し", PlayerPrefs.GetString("キャラ名"));
        key.TextInput("ゆう　 ");
        key.TextCheck();
        Assert.Equal("ゆう", PlayerPrefs.GetString("キャラ名"));
        // Ok fires on both checks, including the empty one.
        Assert.Equal(2, ok);
    }
}
