/*
 * Checks a five-press code entered on tappable buttons. Each press is recorded and plays a scale
 * tween, and every collider is disabled until a 0.1 s coroutine reverses the tween and checks the
 * entry. Once five presses are in, a match plays a sound, latches isclear and invokes okevent. A
 * mismatch clears the entry and grays every button for 0.8 s before input is enabled again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class InputSt02 : MonoBehaviour
{
    #region valiable
    [SerializeField]
    UnityEvent okevent = null;

    /// <summary> 端末のフリック処理を受け付けるスプライトのオブジェクト </summary>
    public List<TweenScale> btns = null;
    /// <summary> 端末につける、colliderの設定 </summary>
    public List<Collider> btncols = null;

    /// <summary> プレイヤーが入力した番号 </summary>
    List<int> pushes = null;
    /// <summary> 正解の想定 </summary>
    List<int> answers = null;

    /// <summary> 正解したかどうか </summary>
    bool isclear = false;
    #endregion


    public InputSt02()
    {
        pushes = new List<int>();
        answers = new List<int> {
            2,6,4,8,7,
        };
    }


    /// <summary>
    /// Only the recorded presses are cleared; isclear keeps its value, so after a correct entry the
    /// check still does nothing.
    /// </summary>
    public void Init()
    {
        pushes.Clear();
    }

    /// <summary>
    /// num indexes btns, so it must be within that list. While the colliders are off for the 0.1 s
    /// press animation, a second tap cannot be recorded before this press is checked.
    /// </summary>
    public void OnBtn(int num)
    {
        AudioController.Play("tap");

        pushes.Add(num);
        btns[num].PlayForward();
        for (int i = 0; i < btncols.Count; i++)
        {
            btncols[i].enabled = false;
        }

        StartCoroutine(IBtnAfter(num));
    }



    IEnumerator IBtnAfter(int num = 0)
    {
        yield return new WaitForSeconds(0.1f);
        btns[num].PlayReverse();

        BtnCheck();
    }

    /// <summary> ボタンをチェックする </summary>
    void BtnCheck()
    {
        if (!isclear)
        {
            // A wrong code only shows up once all five presses are in. For example, 2,6,4,8,1
            // fails on the fifth press, while 2,6,4,8,7 succeeds; any shorter entry just turns the
            // colliders back on.
            if (pushes.Count == answers.Count)
            {
                if (MyExtention.ListEqual(pushes, answers))
                {
                    AudioController.Play("input_key");
                    isclear = true;

                    okevent.Invoke();
                }
                else
                {
                    pushes.Clear();
                    for (int i = 0; i < btns.Count; i++)
                    {
                        // Each entry in btns needs a SpriteRenderer on the same object as its
                        // tween.
                        btns[i].GetComponent<SpriteRenderer>().color = Color.gray;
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
        yield return new WaitForSeconds(0.8f);
        for (int i = 0; i < btns.Count; i++)
        {
            btns[i].GetComponent<SpriteRenderer>().color = Color.white;
        }
        for (int i = 0; i < btncols.Count; i++)
        {
            btncols[i].enabled = true;
        }
    }
}
