/*
 * Cycles four panel digits when their buttons are pressed and checks them against a fixed answer
 * when OK is pressed. On the first match it disables every button collider and raises the
 * serialized event. The isclear flag keeps later OK presses from firing the event again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

//パネルの数字入力を担当するクラス
public class InputSt07 : MonoBehaviour
{
    //パネルの揃いがすべてになった場合のイベント
    [SerializeField] UnityEvent
        okevent = null;

    //パネルを入力によって画像を変えるのに必要な内容、クリック出来なくする用のコライダー
    public List<SpriteController>
         btnnums = null;

    public List<Collider>
        btncols = null;

    //正解の数字をリストに格納する
    List<int>
        pushes = new List<int>() { 0, 0, 0, 0 },
        answers = new List<int>() { 1, 3, 1, 0 };



    // ボタンを押すと数字が変わる
    public void OnBtn(int num)
    {
        // The digit wraps to zero once it reaches the sprite count. For example, with four sprites
        // it goes 0, 1, 2, 3, 0.
        pushes[num]++;

        if (pushes[num] >= btnnums[num].sprite.Count)
        {
            pushes[num] = 0;
        }

        btnnums[num].ChangeNum(pushes[num]);
    }

    bool
        //クリアしたかどうか
        isclear;

    // Ok を押すと判定
    public void OnOkBtn()
    {
        //クリアしていないかつ正解なら
        if (isclear == false && pushes.ListEqual(answers))
        {
            //お知らせー＞クリアした！
            isclear = true;
            //正解したらクリックを阻止して使用できなくする
            for (int i = 0; i < btncols.Count; i++)
            {
                btncols[i].enabled = false;
            }
            //okevent発動！
            okevent.Invoke();
        }
    }
}
