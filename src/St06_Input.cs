using UnityEngine.Events;
using UnityEngine;

/// <summary>
/// The stage 06 code panel: each toggle shows on or off through its SpriteRenderer, and the check
/// compares which toggles are on with the answer.
/// </summary>
public class St06_Input : MonoBehaviour
{
    public GameObject[] toggle_obj;
    public bool[] answer;

    [SerializeField] private UnityEvent clear;
    [SerializeField] private UnityEvent faild;

    public void ToggleInput(int num)
    {
        SpriteRenderer toggle = toggle_obj[num].GetComponent<SpriteRenderer>();
        toggle.enabled = !toggle.enabled;
    }

    public void ToggleCheck()
    {
        for (int i = 0; i < toggle_obj.Length; i++)
        {
            if (toggle_obj[i].GetComponent<SpriteRenderer>().enabled != answer[i])
            {
                faild.Invoke();
                return;
            }
        }
        clear.Invoke();
    }
}
