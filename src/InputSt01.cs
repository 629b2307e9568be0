/*
 * Four-button order puzzle: each press is recorded and briefly lit, and input is locked while the
 * press animates. Once four presses exist, the sequence is compared to 1, 3, 2, 0. A match fires
 * okevent and leaves the buttons locked for good; a mismatch shows a shared dialogue line, flashes
 * every button and unlocks input again.
 */
using System.Linq;
using System;  
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class InputSt01 : MonoBehaviour
{
    public Manager01 mana;
    [SerializeField]
    UnityEvent okevent;

    public List<SpriteRenderer> btns;
    public List<Collider> btncol;
    List<int> pushes;
    List<int> answers;

    bool isclear;

    public InputSt01()
    {
        pushes = new List<int>();
        // Expected press order by button index; its length of 4 decides when a comparison happens.
        answers = new List<int>(new int[] { 1, 3, 2, 0 });
    }

    public void OnInit()
    {
        pushes.Clear();
    }

    //ボタン処理
    public void OnBtn(int num)
    {
        AudioController.Play("lock_push_01");
        pushes.Add(num);
        // num indexes btns directly and is also what gets recorded, so it must be a valid index
        // into btns.
        btns[num].enabled = true;
        for (int i = 0; i < btncol.Count; i++)
        {
            // All colliders stay off until IBtnChange reaches BtnCheck, so a second press cannot
            // be recorded mid-animation.
            btncol[i].enabled = false;
        }
        StartCoroutine(IBtnChange(num));
    }

    IEnumerator IBtnChange(int num)
    {
        yield return new WaitForSeconds(0.1f);
        btns[num].enabled = false;
        yield return new WaitForSeconds(0.2f);
        BtnCheck();
    }

    void BtnCheck()
    {
        if (!isclear)
        {
            if (pushes.Count == answers.Count)
            {
                if (pushes.ListEqual(answers))
                {
                    isclear = true;
                    okevent.Invoke();
                }
                else
                {
                    mana.TextShow("共通セリフ", 4, true);
                    pushes.Clear();
                    for (int i = 0; i < btns.Count; i++)
                    {
                        btns[i].enabled = true;
                    }
                    StartCoroutine(INgAfter());
                }
            }
            else
            {
                for (int i = 0; i < btncol.Count; i++)
                {
                    btncol[i].enabled = true;
                }
            }
        }
    }


    IEnumerator INgAfter()
    {
        yield return new WaitForSeconds(0.3f);
        for (int i = 0; i < btns.Count; i++)
        {
            btns[i].enabled = false;
        }
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < btncol.Count; i++)
        {
            btncol[i].enabled = true;
        }
    }
}
