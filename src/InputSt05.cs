/*
 * Runs a four-dial lock. Each press plays a click, advances that dial modulo its sprite count and
 * shows the new value. The four values are then compared with 9,4,7,6. The first match disables
 * every collider, latches isclear and invokes okevent, with no sound of its own.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class InputSt05 : MonoBehaviour
{
    #region valiable
    [SerializeField]
    UnityEvent okevent = null;

    /// <summary> 端末のフリック処理を受け付けるスプライトのオブジェクト </summary>
    public List<SpriteController> btnnums = null;
    /// <summary> 端末につける、colliderの設定 </summary>
    public List<Collider> btncols = null;

    /// <summary> プレイヤーが入力した番号 </summary>
    List<int> pushes = null;
    /// <summary> 正解の想定 </summary>
    List<int> answers = null;

    /// <summary> 正解したかどうか </summary>
    bool isclear = false;
    #endregion


    public InputSt05()
    {
        // pushes holds each dial's current value, indexed like btnnums.
        pushes = new List<int> { 0, 0, 0, 0 };
        answers = new List<int> { 9, 4, 7, 6 };
    }

    public void OnBtn(int num)
    {
        AudioController.Play("lock_push_01");
        pushes[num]++;
        // A dial can only reach 9 if it has at least ten sprites; with fewer, it wraps to 0 first.
        if (pushes[num] >= btnnums[num].sprite.Count)
        {
            pushes[num] = 0;
        }
        btnnums[num].ChangeNum(pushes[num]);

        NumCheck();
    }

    /// <summary> チェックを開始する </summary>
    void NumCheck()
    {
        if (!isclear)
        {
            if (MyExtention.ListEqual(pushes, answers))
            {
                for (int i = 0; i < btncols.Count; i++)
                {
                    btncols[i].enabled = false;
                }

                isclear = true;
                okevent.Invoke();
            }
        }
    }
}
