/*
 * Keyboard check with two answer lists, each wired to its own clear event: TextCheck tries list A,
 * then list B, and fires the failed event when neither matches, resetting the label to init_text
 * but keeping the stored text.
 */
using System;  
using UnityEngine;
using UnityEngine.Events;

public class Gimmic_Keyboard_St07 : MonoBehaviour
{
    public UILabel input_label;
    string input_text;
    public string init_text;
    public string[] answer_textA;
    public string[] answer_textB;

    // アクション
    [SerializeField]
    UnityEvent clearA;
    [SerializeField]
    UnityEvent clearB;
    [SerializeField]
    UnityEvent faild;

    public void InitInput()
    {
        input_label.text = string.Empty;
    }

    public void TextInput(string text)
    {
        if(text != null)
         input_text = text.TrimEnd('\n',' ', '　');
    }

    public void TextCheck()
    {
        if(input_text != null)
         input_text = input_text.TrimEnd('\n',' ', '　');

        // List A is checked first, so text present in both lists fires only clearA.
        for (int i = 0; i < answer_textA.Length; i++)
        {
            if (input_text == answer_textA[i])
            {
                if (clearA != null)
                {
                    clearA.Invoke();
                    return;
                }
            }
        }

        for (int i = 0; i < answer_textB.Length; i++)
        {
            if (input_text == answer_textB[i])
            {
                if (clearB != null)
                {
                    clearB.Invoke();
                    return;
                }
            }
        }

        if (faild != null)
        {
            faild.Invoke();
            // Both InitInput and this reset touch only the label; the input field and the stored
            // text are left as they were.
            input_label.text = init_text;
        }
    }
}
