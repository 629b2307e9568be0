/*
 * Reads a numeric keypad. Digits are appended to input_text up to input_max, with one display slot
 * lit per digit. Key 100 checks the code, and key 101 clears it. A check fires clear if the text
 * equals any answer_text entry and faild otherwise. With autocheck set, a check runs once the code
 * is full and a failed code is cleared automatically.
 */
using UnityEngine.Events;
using UnityEngine;

public class St05_Input : MonoBehaviour
{

    public GameObject[] tenkey_obj;
	public GameObject[] display_num;

    public string input_text { get; set; }
    public string[] answer_text;
    public int input_cnt { get; set; }
    public int input_max;

    public bool autocheck = false;

    [SerializeField] private UnityEvent clear;
    [SerializeField] private UnityEvent faild;

    public void TenkeyInput(int num)
    {
        if (num == 100)
        {
            TenkeyCheck();
        }
        else if (num == 101)
        {
            TenkeyReset();
        }
        else
        {
            // Digits past input_max are ignored.
            if (input_cnt < input_max)
            {
                input_cnt++;
                // Appending an int to the null starting string yields just that digit, so 1, 2, 3
                // builds "123".
                input_text += num;
                NumberDisplay();
            }
            if (autocheck)
            {
                // This check sits outside the length guard, so with autocheck a digit pressed on a
                // full code checks it again.
                if (input_cnt == input_max)
                {
                    TenkeyCheck();
                }
            }
        }
    }
    public void TenkeyReset()
    {
        input_cnt = 0;
        input_text = string.Empty;
        for (int i = 0; i < display_num.Length; i++)
        {
            display_num[i].GetComponent<SpriteRenderer>().enabled = false;
        }
    }
    public void TenkeyCheck()
    {
        // A match with any entry succeeds, and the input is kept afterwards.
        for (int i = 0; i < answer_text.Length; i++)
        {
            if (input_text == answer_text[i])
            {
                clear.Invoke();
                return;
            }
        }
        // Without autocheck, a wrong code stays entered until reset.
        if (autocheck)
            TenkeyReset();
        faild.Invoke();
    }
    private void NumberDisplay()
    {
        if (display_num.Length > 0)
        {
            for (int i = 0; i < display_num.Length; i++)
            {
                display_num[i].GetComponent<SpriteRenderer>().enabled = false;
            }
            // Lights the first input_cnt slots, so display_num needs at least input_max entries.
            for (int i = 0; i < input_cnt; i++)
            {
                int num = int.Parse(input_text.Substring(i, 1));
                display_num[i].GetComponent<SpriteRenderer>().enabled = true;
            }
        }
    }
}
