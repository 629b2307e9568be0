/*
 * Stage 01 flow built from tap handlers and timed coroutines: items are granted with ItemGet and
 * spent with ItemUse, and several steps proceed only when item_state holds the required item's
 * entry ending in _u. Longer sequences call UpEventStop(true) before their waits and
 * UpEventStop(false) at the end. The counters bagcnt and clearcnt go from 1 to 2 on the next back
 * press, so the bag-fall scene and the stage clear each start once after their setup event.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Manager01 : GameManager
{
    [Header("St01変数")]
    [SerializeField] St01Obj st01;
    [SerializeField] St01UpObj st01up;
    [SerializeField] St01ColObj st01col;
    [SerializeField] St01TweenObj st01tween;

    [System.Serializable]
    public class St01Obj
    {
        public GameObject boneobj;
        public GameObject itembag;
        public GameObject itemdish;
    }

    [System.Serializable]
    public class St01UpObj
    {
        public GameObject itemdish;
        public GameObject usebone;
        public GameObject itemkey;
        public GameObject bagopen;
        public GameObject dish1;
        public GameObject dish2;
    }

    [System.Serializable]
    public class St01ColObj
    {
    }

    [System.Serializable]
    public class St01TweenObj
    {
        public TweenAlpha door;
    }

    /// <summary>
    /// Reaches 1 when the door opens in IDoorOpen; BackBtnAction then bumps it to 2 and starts
    /// StageClear.
    /// </summary>
    int clearcnt;
    /// <summary>
    /// Reaches 1 when the bag is opened; the next back press bumps it to 2 and runs IBagFall.
    /// </summary>
    int bagcnt;
    /// <summary>
    /// Guards OnDeadBone so the bone is granted once.
    /// </summary>
    bool isboneget;

    protected override IEnumerator Start()
    {
        yield return StartCoroutine(base.Start());
        ui.tool.top.obj.SetActive(true);
        ui.tool.action.obj.SetActive(true);
        // Waits 0.01 seconds after base startup before starting music and the opening dialogue.
        yield return new WaitForSeconds(0.01f);
        AudioController.PlayMusic("bgm");
        UpscreenShow("Up_Text", "upscreen",false);
        TextShow("ステージ01セリフ", 0, true);
    }

    protected override void StageUpdate()
    {
    }

    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        base.Gimmic(obj3d, obj2d);
        string name_3d = string.Empty;
        string name_2d = string.Empty;
        if (obj3d != null)
        {
            name_3d = obj3d.name;
        }
        if (obj2d != null)
        {
            name_2d = obj2d.name;
        }
    }

    public override void LocationEvent(int screen_num)
    {
        base.LocationEvent(screen_num);
    }

    public override void TapBtnAction(string text_gimmic = "")
    {
        base.TapBtnAction(text_gimmic);
    }

    public override void BackBtnAction()
    {
        base.BackBtnAction();
        // base.BackBtnAction runs first; the two checks below are independent, so one back press
        // would trigger both if both counters sat at 1.
        if (bagcnt == 1)
        {
            bagcnt += 1;
            UpEventStop(true);
            UpscreenClose(true);
            StartCoroutine(IBagFall());
        }
        if(clearcnt == 1)
        {
            clearcnt += 1;
            StartCoroutine(StageClear());
        }
    }

    //骨取得
    public void OnDeadBone()
    {
        if (isboneget == false)
        {
            isboneget = true;
            ItemGet("item_1_item_bone", false, true);
            UpscreenShow("item_1_item_bone", "upscreen", false);
            TextShow("アイテムゲット時St01",0, true);
        }
    }

    //皿取得
    public void OnItemDish()
    {
        // Without the bone entry in item_state, only dialogue index 4 is shown and nothing else
        // changes.
        if (item.item_state.Contains("item_1_item_bone_u"))
        {
            ItemUse("item_1_item_bone");
            st01up.usebone.SetActive(true);
            UpEventStop(true);
            StartCoroutine(IDishGet());
        }
        else
        {
            TextShow("ステージ01セリフ", 4, true);
        }
    }

    IEnumerator IDishGet()
    {
        // usebone stays visible for one second before the dish is granted and the dish objects are
        // hidden.
        yield return new WaitForSeconds(1.0f);
        ItemGet("item_1_dish_1", false, true);
        UpscreenShow("item_1_dish_1", "upscreen",false);
        TextShow("アイテムゲット時St01",2, true);
        st01.itemdish.SetActive(false);
        st01up.usebone.SetActive(false);
        st01up.itemdish.SetActive(false);
        UpEventStop(false);
    }

    public void OnUpItemDish()
    {
        // Two-tap sequence: the first tap swaps dish1 for dish2 with a break sound; a later tap
        // while dish2 is shown trades item_1_dish_1 for item_1_dish_2. When neither object is
        // active nothing happens.
        if (st01up.dish1.activeSelf)
        {
            AudioController.Play("st_1_break");
            st01up.dish1.SetActive(false);
            st01up.dish2.SetActive(true);
            TextShow("ステージ01セリフ", 6, true);
        }
        else if (st01up.dish2.activeSelf)
        {
            ItemUse("item_1_dish_1");
            ItemGet("item_1_dish_2",false,true);
            UpscreenClose(true);
            UpscreenShow("item_1_dish_2", "upscreen",false);
            TextShow("アイテムゲット時St01",4, true);
        }
    }

    public void OnItemBag()
    {
        ItemGet("item_1_bag",false,true);
        st01.itembag.SetActive(false);
        UpscreenShow("item_1_bag", "upscreen",false);
        TextShow("アイテムゲット時St01",6, true);
    }

    public void OnUpItemBag()
    {
        // Needs the dish_2 entry; it consumes both the dish and the bag and plays the camera's
        // move2 animation.
        if (this.item.item_state.Contains("item_1_dish_2_u"))
        {
            ItemUse("item_1_dish_2");
            ItemUse("item_1_bag");
            st01up.bagopen.SetActive(true);
            TextShow("ステージ01セリフ",8, true);
            AudioController.Play("shock1");
            bagcnt += 1;
            main_camera.GetComponent<Animator>().Play("move2");
        }
    }

    IEnumerator IBagFall()
    {
        // Takes 2.0 seconds in all: the fall sound and bone object come at 0.8 s, then events
        // resume and dialogue index 10 shows 1.2 s later.
        yield return new WaitForSeconds(0.8f);
        AudioController.Play("st_1_bornfall");
        st01.boneobj.SetActive(true);
        yield return new WaitForSeconds(1.2f);
        UpEventStop(false);
        UpscreenShow("Up_Text", "upscreen",false);
        TextShow("ステージ01セリフ", 10, true);
    }

    public void OnItemKey()
    {
        st01up.itemkey.SetActive(false);
        ItemGet("item_1_key", false, true);
        UpscreenShow("item_1_key", "upscreen",false);
        TextShow("アイテムゲット時St01",8, true);
    }

    public void OnUpDoor()
    {
        // Taps without the key entry are ignored with no message.
        if (item.item_state.Contains("item_1_key_u"))
        {
            ItemUse("item_1_key");
            UpEventStop(true);
            StartCoroutine(IDoorOpen());
        }
    }

    IEnumerator IDoorOpen()
    {
        // Timing: the up-screen closes at 0.8 s, the door sound and tween start at 1.3 s, and
        // events resume with clearcnt becoming 1 at 2.5 s.
        yield return new WaitForSeconds(0.8f);
        UpscreenClose(true);
        yield return new WaitForSeconds(0.5f);
        AudioController.Play("jaildoor");
        st01tween.door.PlayForward();
        yield return new WaitForSeconds(1.2f);
        UpEventStop(false);
        clearcnt += 1;
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("ステージ01セリフ", 13, true);
    }
}
