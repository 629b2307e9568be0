/*
 * Checks a five-press code the same way as the scale-tween keypad, but marks a press by tinting
 * its sprite gray. Each press disables every collider, restores the tint after 0.1 s and checks
 * the entry 0.1 s later. After five presses, the sequence 4,2,3,1,0 plays a sound, latches isinput
 * and invokes okevent. Any other sequence clears the entry and grays every button for 0.5 s before
 * the colliders return.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class InputSt03 : MonoBehaviour
{
    #region valiable
    [SerializeField]
    UnityEvent okevent = null;

    /// <summary> 端末のフリック処理を受け付けるスプライトのオブジェクト </summary>
    public List<SpriteRenderer> btns = null;
    /// <summary> 端末につける、colliderの設定 </summary>
    public List<Collider> btncols = null;

    /// <summary> プレイヤーが入力した番号 </summary>
    List<int> pushes = null;
    /// <summary> 正解の想定 </summary>
    List<int> answers = null;

    /// <summary> 正解したかどうか </summary>
    bool isinput = false;
    #endregion


    public InputSt03()
    {
        pushes = new List<int>();
        answers = new List<int> {
            4,2,3,1,0,
        };
    }


    /// <summary>
    /// Unity also calls a method named Reset in the editor when the component is added or reset.
    /// Here it clears only the recorded presses, not isinput.
    /// </summary>
    public void Reset()
    {
        pushes.Clear();
    }

    public void OnBtn(int num)
    {
        AudioController.Play("tap");

        pushes.Add(num);
        btns[num].color = Color.gray;
        for (int i = 0; i < btncols.Count; i++)
        {
            btncols[i].enabled = false;
        }

        StartCoroutine(IBtnAfter(num));
    }



    IEnumerator IBtnAfter(int num = 0)
    {
        yield return new WaitForSeconds(0.1f);
        btns[num].color = Color.white;

        // The second wait keeps all colliders off for a further 0.1 s after the tint is restored,
        // so each press blocks input for 0.2 s in all.
        yield return new WaitForSeconds(0.1f);
        InputCheck();
    }

    /// <summary> ボタンをチェックする </summary>
    void InputCheck()
    {
        if (!isinput)
        {
            // For example, 4,2,3,1,0 fires okevent on the fifth press, while 4,2,3,1,1 grays every
            // button and starts the entry over.
            if (pushes.Count == answers.Count)
            {
                if (MyExtention.ListEqual(pushes, answers))
                {
                    AudioController.Play("input_key");
                    isinput = true;

                    okevent.Invoke();
                }
                else
                {
                    pushes.Clear();
                    for (int i = 0; i < btns.Count; i++)
                    {
                        btns[i].color = Color.gray;
                    }

                    StartCoroutine(INgAfter());
                }
            }
            else
            {
                for (int i = 0; i < btncols.Count; i++)
                {
                    btncols[i].enabled = true;
                }
            }
        }
        
    }


    IEnumerator INgAfter()
    {
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < btns.Count; i++)
        {
            btns[i].color = Color.white;
        }
        for (int i = 0; i < btncols.Count; i++)
        {
            btncols[i].enabled = true;
        }
    }
}
