/*
 * Drives stage 02 on top of GameManager. Start enables the action and move tools, starts the music
 * and opens the intro text. The public On handlers give items with ItemGet, consume them with
 * ItemUse and show or hide scene objects. Item checks look in item.item_state for an item name
 * with a _u suffix. The ending runs through clearcnt: InputAfter raises it from 0 to 1, the next
 * back press opens the door through IInputAfter, and the back press after that starts StageClear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Manager02 : GameManager
{
    #region valiable
    /// <summary>
    /// St02Obj groups objects in the main scene and St02UpObj objects inside close-up screens, both
    /// filled in the Inspector. St02ColObj has no fields.
    /// </summary>
    [SerializeField, Header("St02変数")]
    St02Obj st02 = null;
    [System.Serializable]
    public class St02Obj
    {
        public GameObject itemnote1 = null;
        public GameObject reitodoor = null;
        public GameObject bottle1 = null;
        public GameObject bottle2 = null;
    }

    [SerializeField]
    St02UpObj st02up = null;
    [System.Serializable]
    public class St02UpObj
    {
        public GameObject itemnote2 = null;
        public GameObject cardboardopen = null;
        public GameObject inbottle = null;
        public GameObject outbottle = null;
        public GameObject outbottle2 = null;
        public GameObject itemcloth = null;
        public GameObject itemkinife = null;
        public GameObject knifetop = null;
        public GameObject inputdirt_s = null;
        public GameObject inputdirt = null;
    }

    [SerializeField]
    St02ColObj st02col = null;
    [System.Serializable]
    public class St02ColObj
    {

    }

    [SerializeField]
    St02TweenObj st02tween = null;
    [System.Serializable]
    public class St02TweenObj
    {
        public TweenPosition cardboard = null;
    }



    /// <summary>
    /// Once clearcnt is above 2, BackBtnAction does nothing beyond the base call.
    /// </summary>
    int clearcnt = 0;
    /// <summary> 入力し始めたかどうか </summary>
    bool isinputfirst = false;
    #endregion


    protected override IEnumerator Start()
    {
        // The stage setup waits for the base Start coroutine to finish before it touches ui or the
        // music.
        yield return StartCoroutine(base.Start());

        ui.tool.action.obj.SetActive(true);
        ui.tool.move.obj.SetActive(true);

        
        yield return new WaitForSeconds(0.01f);
        AudioController.PlayMusic("bgm");

        UpscreenShow("Up_Text", "upscreen");
        TextShow("ステージ02セリフ", 0, true);
        
    }

    /// <summary> ステージごとのアップデート。ゲーム開始時以外の遷移の開始時など、アクションが起きるタイミングで処理する </summary>
    protected override void StageUpdate()
    {
        
    }

    /// <summary> クリック時のギミックを行う。（シーンによって分岐させる） </summary>
    /// <param name="obj2d"> 2Dで表現したオブジェクト </param>
    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        base.Gimmic(obj3d, obj2d);

        string n3 = string.Empty;
        string n2 = string.Empty;

        // n3 and n2 stay empty when their Transform is null, and only the 2D name is logged.
        if (obj3d != null)
        {
            n3 = obj3d.name;
        }

        if (obj2d != null)
        {
            n2 = obj2d.name;

            Debug.Log(n2);
        }
    }

    /// <summary> assetbundle側からのロケーション変更イベント用 </summary>
    public override void LocationEvent(int screen_num)
    {
        base.LocationEvent(screen_num);

        switch (location_index)
        {
            case 0:
                break;
            case 1:
                break;
            case 2:
                break;
            case 3:
                break;
        }
    }

    /// <summary> 戻るボタンの処置 </summary>
    public override void BackBtnAction()
    {
        base.BackBtnAction();

        if (clearcnt == 1)
        {
            // clearcnt is raised before IInputAfter starts, so the next back press takes the
            // stage-clear branch.
            clearcnt++;
            UpEventStop(true);
            StartCoroutine(IInputAfter());
        }
        else if (clearcnt == 2)
        {
            clearcnt++;
            StartCoroutine(StageClear());
        }
    }

    /// <summary> 文字が動き始めた時に鳴らす </summary>
    public void OnInputFinger()
    {
        if (!isinputfirst)
        {
            isinputfirst = true;
            AudioController.Play("shock1");
            main_camera.GetComponent<Animator>().Play("move2");
            TextShow("ステージ02セリフ", 25, true);
        }
    }

    /// <summary> 日記をタップしたとき </summary>
    public void OnScr01Diary()
    {
        UpscreenShow("item_3_diary_1", "upscreen", true);
        TextShow("ステージ02セリフ", 19, true);
    }
    /// <summary> 日記アップをタップしたとき </summary>
    public void OnUpScr01Diary()
    {
        AudioController.Play("st_3_4_diaryopen");
        UpscreenShow("Up_DiaryOpen", "upscreen", true);
        if (st02.itemnote1.activeSelf)
        {
            TextShow("ステージ02セリフ", 21, true);
        }
        else
        {
            TextShow("ステージ02セリフ", 23, true);
        }
    }

    public void OnItemNote1()
    {
        ItemGet("item_2_notes_1");
        st02.itemnote1.SetActive(false);
        UpscreenShow("item_2_notes_1");
        TextShow("アイテムゲット時St02", 5, true);
    }

    /// <summary> 包丁ゲット時 </summary>
    public void OnItemKnife()
    {
        ItemGet("item_2_knife");
        // Both the knife and the knifetop object are hidden when the knife is taken.
        st02up.itemkinife.SetActive(false);
        st02up.knifetop.SetActive(false);
        UpscreenShow("item_2_knife");
        TextShow("アイテムゲット時St02", 0, true);
    }

    /// <summary> ダンボールをタップしたとき </summary>
    public void OnUpCardBoard()
    {
        // The cardboard is a four-step sequence, read from which objects are active. While closed,
        // it opens only if item_2_knife_u is in item_state, and that uses up the knife. Once open,
        // the second note is taken first, then the bottle is moved out. The last step tweens the
        // box, swaps both bottle pairs to their second objects and disables the box collider.
        if (!st02up.cardboardopen.activeSelf)
        {
            if (item.item_state.Contains("item_2_knife_u"))
            {
                ItemUse("item_2_knife");
                st02up.cardboardopen.SetActive(true);
                TextShow("ステージ02セリフ", 4, true);
                AudioController.Play("st_2_cardboard");
            }
        }
        else if (st02up.itemnote2.activeSelf)
        {
            ItemGet("item_2_notes_2");
            st02up.itemnote2.SetActive(false);
            UpscreenShow("item_2_notes_2");
            TextShow("アイテムゲット時St02", 5, true);
        }
        else if (st02up.inbottle.activeSelf)
        {
            st02up.inbottle.SetActive(false);
            st02up.outbottle.SetActive(true);
            st02.bottle1.SetActive(true);
            TextShow("ステージ02セリフ", 6, true);
        }
        else
        {
            st02tween.cardboard.PlayForward();
            st02up.outbottle.SetActive(false);
            st02up.outbottle2.SetActive(true);
            st02.bottle1.SetActive(false);
            st02.bottle2.SetActive(true);
            AudioController.Play("st_2_break");

            st02tween.cardboard.GetComponent<Collider>().enabled = false;

            TextShow("ステージ02セリフ", 8, true);
        }
    }

    public void OnItemCloth()
    {
        ItemGet("item_2_cloth_1");
        st02up.itemcloth.SetActive(false);
        UpscreenShow("item_2_cloth_1");
        TextShow("アイテムゲット時St02", 3, true);
    }

    public void OnUpItemNotes()
    {
        // Combining works from either note. Whichever note is on the close-up, the other must be
        // in item_state with _u. Both notes are then used up, and item_2_notes_3 is given and
        // shown after the close-up closes.
        if (up_screen.now_up == "item_2_notes_1" && item.item_state.Contains("item_2_notes_2_u"))
        {
            ItemUse("item_2_notes_1");
            ItemUse("item_2_notes_2");

            ItemGet("item_2_notes_3");
            UpscreenClose(true);
            UpscreenShow("item_2_notes_3");
            TextShow("アイテムゲット時St02", 7, true);
        }
        else if (up_screen.now_up == "item_2_notes_2" && item.item_state.Contains("item_2_notes_1_u"))
        {
            ItemUse("item_2_notes_1");
            ItemUse("item_2_notes_2");

            ItemGet("item_2_notes_3");
            UpscreenClose(true);
            UpscreenShow("item_2_notes_3");
            TextShow("アイテムゲット時St02", 7, true);
        }
    }

    /// <summary> ウォーターのジャグをタップした時 </summary>
    public void OnUpBottleWater()
    {
        // item_2_cloth_1 is swapped for item_2_cloth_2 only when cloth_1 is in item_state with _u;
        // otherwise the tap does nothing.
        if (item.item_state.Contains("item_2_cloth_1_u"))
        {
            ItemUse("item_2_cloth_1");

            ItemGet("item_2_cloth_2");
            UpscreenShow("item_2_cloth_2");
            TextShow("ステージ02セリフ", 10, true);
        }
    }

    public void OnUpInputDirt()
    {
        if (item.item_state.Contains("item_2_cloth_2_u"))
        {
            AudioController.Play("st_2_wipe");
            ItemUse("item_2_cloth_2");

            st02up.inputdirt_s.SetActive(false);
            st02up.inputdirt.SetActive(false);
            TextShow("ステージ02セリフ", 14, true);
        }
        else if (item.item_state.Contains("item_2_cloth_1_u"))
        {
            TextShow("ステージ02セリフ", 12, true);
        }
    }

    public void InputAfter()
    {
        // Raising clearcnt from 0 to 1 arms BackBtnAction for the door sequence.
        clearcnt++;
        TextShow("共通セリフ", 0, true);
    }

    IEnumerator IInputAfter()
    {
        yield return new WaitForSeconds(0.8f);

        UpscreenClose(true);
        AudioController.Play("dooropen");
        ui.tool.move.obj.SetActive(false);
        st02.reitodoor.SetActive(true);

        yield return new WaitForSeconds(1.2f);

        UpscreenShow("Up_Text", "upscreen");
        TextShow("ステージ02セリフ", 16, true);
    }

    /// <summary> 油を挿したドアをタップした時 </summary>
    public void OnOilDoor()
    {
        if (item.item_state.Contains("item_2_cloth_1_u") || item.item_state.Contains("item_2_cloth_2_u"))
        {
            TextShow("ステージ02セリフ", 27, true);
        }
    }
}
