/*
 * Runs a three-dial combination lock. Each dial button steps its own counter through that dial's
 * sprites. The OK button compares the three counters with the fixed answer. A correct answer fires
 * okevent once. A wrong answer shows the cross mark and locks every control for half a second
 * before unlocking them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class InputSt06 : MonoBehaviour
{
    public Manager06 mana;
    [SerializeField] private UnityEvent okevent;
    public List<SpriteController> btns;
    public List<Collider> btncols;
    /// <summary>
    /// Current sprite index of each dial, one entry per button, so the lock supports three buttons.
    /// </summary>
    private List<int> pushes=new List<int>(){0,0,0};
    private List<int> answers = new List<int>() { 3, 2, 4 };
    public GameObject okbtn;
    public GameObject batsu;
    bool isclear = false;

    public void OnBtn(int num)
    {
        AudioController.Play("lock_push_01");
        pushes[num]++;
        // The counter wraps past the last sprite: with 5 sprites, index 4 steps to 5 and resets to
        // 0.
        if (pushes[num] == btns[num].sprite.Count)
        {
            pushes[num] = 0;
        }
        btns[num].ChangeNum(pushes[num]);
    }
    public void OnOkBtn()
    {
        // The OK collider is disabled on every press; INgAfter turns it back on after a wrong answer.
        okbtn.GetComponent<Collider>().enabled = false;
        BtnCheck();
    }
    void BtnCheck()
    {
        // Once solved, further OK presses do nothing, and the OK collider stays disabled.
        if (!isclear)
        {
            if (pushes.ListEqual(answers))
            {
                isclear = true;
                okevent.Invoke();

            }
            else
            {
                batsu.SetActive(true);
                // The loop runs over btns.Count but indexes btncols, so btncols needs at least as
                // many entries as btns.
                for (int i = 0; i < btns.Count; i++)
                {
                    btncols[i].enabled = false;
                }
                StartCoroutine(INgAfter());
            }
        }
    }
    IEnumerator INgAfter()
    {
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < btncols.Count; i++)
        {
            btncols[i].enabled = true;
        }
        okbtn.GetComponent<Collider>().enabled = true;
        batsu.SetActive(false);
        // Re-enables the manager's action tool after the half-second lockout.
        mana.ui.tool.action.obj.SetActive(true);
    }
}
