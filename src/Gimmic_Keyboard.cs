/*
 * Checks typed text against a list of accepted answers: TextInput stores the trimmed text as it
 * changes, and TextCheck compares it, firing the clear event on a match or the failed event
 * otherwise, then wiping the label, stored text and input field.
 */
using System;  
using UnityEngine;
using UnityEngine.Events;

public class Gimmic_Keyboard: MonoBehaviour
{
    public UILabel input_label;
    string input_text;
    public string init_text;
    public string[] answer_text;

    // アクション
    [SerializeField]
    UnityEvent clear;
    [SerializeField]
    UnityEvent faild;
    public UIInput input;

    public void InitInput()
    {
        input_label.text = string.Empty;
        input_text = string.Empty;
        input.value = string.Empty;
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

        for (int i = 0; i < answer_text.Length; i++)
        {
            if (input_text == answer_text[i])
            {
                if (clear != null)
                {
                    clear.Invoke();
                    return;
                }
            }
        }

        if (faild != null)
        {
            faild.Invoke();
            input_label.text = init_text;
            input_label.text = string.Empty;
            input_text = string.Empty;
            input.value = string.Empty;
        }
    }
}
