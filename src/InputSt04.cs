/*
 * Runs a three-dial combination. Each press advances that dial's value, wrapping to 0 past its
 * last sprite, and shows the value through SpriteController.ChangeNum. After every press the three
 * values are compared with 2,6,1. The first match plays a sound, disables all colliders and
 * invokes okevent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class InputSt04 : MonoBehaviour
{
    #region valiable
    [SerializeField]
    UnityEvent okevent = null;

    /// <summary> 端末のフリック処理を受け付けるスプライトのオブジェクト </summary>
    public List<SpriteController> btns = null;
    /// <summary> 端末につける、colliderの設定 </summary>
    public List<Collider> btncols = null;

    /// <summary> プレイヤーが入力した番号 </summary>
    List<int> pushes = null;
    /// <summary> 正解の想定 </summary>
    List<int> answers = null;

    /// <summary> 正解したかどうか </summary>
    bool isclear = false;
    #endregion


    public InputSt04()
    {
        // pushes holds the current value of each dial, indexed like btns, and every dial starts at
        // 0.
        pushes = new List<int> { 0, 0, 0 };
        answers = new List<int> { 2, 6, 1 };
    }

    public void OnBtn(int num)
    {
        AudioController.Play("tap");

        pushes[num]++;
        // With a dial of 10 sprites, a press at 9 gives 10, which resets to 0. Reaching 6 from the
        // start takes six presses.
        if (pushes[num] >= btns[num].sprite.Count)
        {
            pushes[num] = 0;
        }
        btns[num].ChangeNum(pushes[num]);

        BtnCheck();
    }

    /// <summary> チェックを開始する </summary>
    void BtnCheck()
    {
        if (!isclear)
        {
            if (MyExtention.ListEqual(pushes, answers))
            {
                AudioController.Play("input_key");
                isclear = true;
                for (int i = 0; i < btncols.Count; i++)
                {
                    btncols[i].enabled = false;
                }

                okevent.Invoke();
            }
        }
    }
}
