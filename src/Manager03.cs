/*
 * Drives stage 03 on top of GameManager. Start enables the tools, plays the music and shows the
 * intro text, and the public handlers give, use and swap items through ItemGet, ItemUse and
 * item.item_state checks. Two small sequences live in fields. icecnt and isiceout count ice blocks
 * broken with the pick before the box opens. isinput, set by InputAfter, turns an apparatus tap
 * from opening the code entry into removing the lid. The ending runs through clearcnt: the key on
 * the door raises it to 1, the next back press shows the door text, and the one after starts
 * StageClear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Manager03 : GameManager
{
    #region valiable
    [SerializeField, Header("St03変数")]
    St03Obj st03 = null;
    [System.Serializable]
    public class St03Obj
    {
        public GameObject itemdavid = null;
        public GameObject itemmeat = null;
    }

    [SerializeField]
    St03UpObj st03up = null;
    [System.Serializable]
    public class St03UpObj
    {
        public GameObject itempohto = null;
        public GameObject flowerout = null;
        public GameObject itemkey = null;
        public GameObject itempick = null;
        public GameObject apparatuslid = null;
        public GameObject itemscoop = null;
        public GameObject boxopen = null;
        public List<GameObject> iceob = null;
        public SpriteRenderer apparatuslever = null;

    }

    [SerializeField]
    St03ColObj st03col = null;
    [System.Serializable]
    public class St03ColObj
    {

    }

    [SerializeField]
    St03TweenObj st03tween = null;
    [System.Serializable]
    public class St03TweenObj
    {

    }

    /// <summary>
    /// icecnt indexes st03up.iceob and counts broken blocks; isiceout latches once it reaches 3.
    /// </summary>
    int icecnt = 0;
    int clearcnt = 0;
    bool isinput = false;
    bool isiceout = false;
    #endregion


    protected override IEnumerator Start()
    {
        yield return StartCoroutine(base.Start());

        ui.tool.action.obj.SetActive(true);
        ui.tool.move.obj.SetActive(true);
            

        yield return new WaitForSeconds(0.01f);
        AudioController.PlayMusic("bgm");

        UpscreenShow("Up_Text", "upscreen");
        TextShow("ステージ03セリフ", 0, true);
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
            AudioController.Play("dooropen");
            clearcnt++;
            UpscreenClose(true);
            UpscreenShow("Up_Text", "upscreen");
            TextShow("ステージ03セリフ", 19, true);
        }
        else if (clearcnt == 2)
        {
            clearcnt++;
            UpscreenClose(true);
            StartCoroutine(StageClear());
        }
    }

    public void OnItemDiary()
    {
        // Opens the closed diary close-up. OnUpItemDiary then plays the opening sound and shows
        // the open diary.
        UpscreenShow("item_3_diary_1", "upscreen", true);
        TextShow("アイテムゲット時St03", 5, true);
    }
    public void OnUpItemDiary()
    {
        AudioController.Play("st_3_4_diaryopen");
        UpscreenShow("Up_DiaryOpen");
        TextShow("ステージ03セリフ", 6, true);
    }
    public void OnDavid()
    {
        ItemGet("item_3_david");
        st03.itemdavid.SetActive(false);
        UpscreenShow("item_3_david");
        TextShow("アイテムゲット時St03", 0, true);
    }

    public void OnUpDavid()
    {
        // Gives the photo and hides itempohto on the close-up.
        ItemGet("item_3_photo_1");
        st03up.itempohto.SetActive(false);
        UpscreenShow("item_3_photo_1");
        TextShow("アイテムゲット時St03", 3, true);
    }

    public void OnItemIcePick()
    {
        ItemGet("item_3_ice_pick");
        st03up.itempick.SetActive(false);
        UpscreenShow("item_3_ice_pick");
        TextShow("アイテムゲット時St03", 9, true);
    }

    public void OnItemMeat()
    {
        ItemGet("item_3_newspaper_1");
        st03.itemmeat.SetActive(false);
        UpscreenShow("item_3_newspaper_1");
        TextShow("アイテムゲット時St03", 7, true);
    }

    public void OnUpItemMeat()
    {
        // Swaps newspaper_1 for newspaper_2 without checking item_state, then reopens the close-up
        // on the new item.
        ItemUse("item_3_newspaper_1");

        ItemGet("item_3_newspaper_2");
        UpscreenClose(true);
        UpscreenShow("item_3_newspaper_2");
        TextShow("ステージ03セリフ", 13, true);
    }



    public void OnUpScr02Box()
    {
        if (!isiceout)
        {
            if (item.item_state.Contains("item_3_ice_pick_u"))
            {
                AudioController.Play("st_3_breakice");
                st03up.iceob[icecnt].SetActive(false);
                icecnt++;

                if (icecnt == 3)
                {
                    isiceout = true;
                    ItemUse("item_3_ice_pick");
                }
            }
        }
        else
        {
            st03up.boxopen.SetActive(true);
            TextShow("共通セリフ", 26, true);
        }
    }

    public void OnUpPhotoFront()
    {
        // Flips the photo between front and back based on up_screen.now_up; any other close-up is
        // ignored.
        if (up_screen.now_up == "item_3_photo_1")
        {
            UpscreenClose(true);
            UpscreenShow("Up_ItemPhotoBack", "upscreen", true);
            TextShow("ステージ03セリフ", 4, true);
        }
        else if (up_screen.now_up == "Up_ItemPhotoBack")
        {
            UpscreenClose(true);
            UpscreenShow("item_3_photo_1", "upscreen", true);
        }
    }

    public void OnUpApparatus()
    {
        // Before the code is entered, a tap closes the text and opens the input screen; afterwards
        // it hides the lid directly.
        if (!isinput)
        {
            TextClose();
            UpscreenShow("Up_Scr02_apparatus_Input", "upscreen", true);
        }
        else
        {
            st03up.apparatuslid.SetActive(false);
        }
    }

    public void InputAfter()
    {
        // isinput is set before the delay, so any later apparatus tap goes to the lid branch.
        isinput = true;
        UpEventStop(true);
        StartCoroutine(IInputAfter());
    }

    IEnumerator IInputAfter()
    {
        // Close-up events stay stopped through the 0.8 s wait, the UpscreenBack call and a further
        // 0.5 s, then the lid is hidden and events are restored.
        yield return new WaitForSeconds(0.8f);
        UpscreenBack();

        yield return new WaitForSeconds(0.5f);
        st03up.apparatuslid.SetActive(false);
        UpEventStop(false);
    }

    public void OnApparatusLever()
    {
        AudioController.Play("st_3_7_lever");
        // Unflips the lever sprite and disables its collider, so this runs once.
        st03up.apparatuslever.flipY = false;
        st03up.apparatuslever.GetComponent<Collider>().enabled = false;
        TextShow("ステージ03セリフ", 15, true);
    }

    public void OnItemScoop()
    {
        ItemGet("item_3_scoop");
        st03up.itemscoop.SetActive(false);
        UpscreenShow("item_3_scoop");
        TextShow("アイテムゲット時St03", 11, true);
    }

    public void OnUpBowl()
    {
        if (item.item_state.Contains("item_3_scoop_u"))
        {
            AudioController.Play("st_3_scoop");
            ItemUse("item_3_scoop");
            st03up.flowerout.SetActive(true);
        }
    }

    public void OnItemKey()
    {
        // The key is added as item_1_key, the name OnUpDoor looks for with _u.
        st03up.itemkey.SetActive(false);
        ItemGet("item_1_key");
        UpscreenShow("item_1_key");
        TextShow("アイテムゲット時St03", 13, true);
    }

    public void OnUpDoor()
    {
        if (item.item_state.Contains("item_1_key_u"))
        {
            AudioController.Play("input_key");
            ItemUse("item_1_key");
            TextShow("共通セリフ", 0, true);

            // Raising clearcnt to 1 arms the back-press ending.
            clearcnt++;
        }
    }
}
