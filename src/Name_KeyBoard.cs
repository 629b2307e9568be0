/*
 * Name entry: stores the trimmed typed text in PlayerPrefs under the character-name key and then
 * fires Ok.
 */
using System;  
using UnityEngine;
using UnityEngine.Events;

public class Name_KeyBoard : MonoBehaviour
{
    public UILabel input_label;
    string input_text;
    public string init_text;

    // アクション
    [SerializeField]
    UnityEvent Ok;

    /// <summary>
    /// キーボード初期化
    /// </summary>
    public void InitInput()
    {
        input_label.text = string.Empty;
    }

    /// <summary>
    /// インプット送信確認
    /// </summary>
    /// <param name="text"></param>
    public void TextInput(string text)
    {
        if(text != null)
        input_text = text.TrimEnd('\n',' ', '　');
    }

    /// <summary>
    /// OKボタン
    /// </summary>
    public void TextCheck()
    {
        if(input_text != null)
         input_text = input_text.TrimEnd('\n',' ', '　');

        // input_text is null only if TextInput never received text, and then the fallback name is
        // saved. An empty or all-space entry trims to an empty string and is saved as is.
        if (input_text != null)
        {
            PlayerPrefs.SetString("キャラ名", input_text);
        }
        else
        {
            PlayerPrefs.SetString("キャラ名", "名無し");
        }

        if (Ok != null)
        {
            Ok.Invoke();
            return;
        }
    }
}
