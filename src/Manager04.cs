/*
 * Drives stage 04 on top of GameManager. Start enables the tools, plays the music and shows the
 * intro text, and the handlers cover the shelf key, the diary, the photo tween and the shutter
 * code screen. The ending chains two counters. InputAfter raises inputcnt to 1, and the next back
 * press runs IInputAfter, which opens the shutter, shakes the camera and ends by raising clearcnt
 * to 1. Each further back press then moves clearcnt one step: hiding the shutter, the master's
 * line, and the attack whose blackout leads to BlackTweenFinished and StageClear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Manager04 : GameManager
{
    #region valiable
    [SerializeField, Header("St04変数")]
    St04Obj st04 = null;
    [System.Serializable]
    public class St04Obj
    {
        public GameObject master = null;
        public GameObject masterback = null;
        public GameObject shutter = null;

    }

    [SerializeField]
    St04UpObj st04up = null;
    [System.Serializable]
    public class St04UpObj
    {
        public GameObject itemkey = null;
        public GameObject itemdiary = null;

    }

    [SerializeField]
    St04ColObj st04col = null;
    [System.Serializable]
    public class St04ColObj
    {

    }

    [SerializeField]
    St04TweenObj st04tween = null;
    [System.Serializable]
    public class St04TweenObj
    {
        public TweenPosition photo = null;
        public TweenPosition shutter = null;
        public TweenPosition scr03 = null;
        public TweenAlpha black = null;

    }

    bool istenkey = false;
    bool isshelflock = false;
    int clearcnt = 0;
    /// <summary>
    /// inputcnt goes from 0 to 1 in InputAfter and from 1 to 2 when the shutter sequence starts.
    /// </summary>
    int inputcnt = 0;
    #endregion


    protected override IEnumerator Start()
    {
        yield return StartCoroutine(base.Start());

        ui.tool.action.obj.SetActive(true);
        ui.tool.move.obj.SetActive(true);


        yield return new WaitForSeconds(0.01f);
        AudioController.PlayMusic("bgm");

        UpscreenShow("Up_Text", "upscreen");
        TextShow("ステージ04セリフ", 0, true);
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
            case 3:
                break;
        }
    }

    /// <summary> 戻るボタンの処置 </summary>
    public override void BackBtnAction()
    {
        base.BackBtnAction();

        // Every back press rewinds the photo tween started by OnUpShelfphoto.
        st04tween.photo.ResetToBeginning();
        // clearcnt only rises at the end of IInputAfter, 0.8 + 1.2 + 1.2 = 3.2 s after it starts.
        // So the back press that starts the shutter finds clearcnt still 0 and skips the branches
        // below.
        if (inputcnt == 1)
        {
            inputcnt++;
            UpEventStop(true);
            StartCoroutine(IInputAfter());
        }
        if (clearcnt == 1)
        {
            st04.shutter.SetActive(false);
            clearcnt++;
            UpscreenClose(true);
            UpscreenShow("Up_Text", "upscreen");
            TextShow("ステージ04セリフ", 11, true);
        }
        else if (clearcnt == 2)
        {
            clearcnt++;
            ui.tool.move.obj.SetActive(false);
            StartCoroutine(IMasterSerif());
        }
        else if (clearcnt == 3)
        {
            clearcnt++;
            st04tween.scr03.PlayForward();
            ui.tool.move.obj.SetActive(false);
            StartCoroutine(IMaster());
        }
    }

    IEnumerator IMasterSerif()
    {
        yield return new WaitForSeconds(0.8f);
        UpscreenShow("Up_Text", "upscreen");
        TextShow("ステージ04セリフ", 13, true);
    }

    IEnumerator IMaster()
    {
        // 2.6 s after the scr03 tween starts, the attack sound plays and masterback is swapped for
        // master; 0.3 s later the black alpha tween begins.
        yield return new WaitForSeconds(2.6f);
        AudioController.Play("attack");
        st04.masterback.SetActive(false);
        st04.master.SetActive(true);

        yield return new WaitForSeconds(0.3f);

        st04tween.black.PlayForward();
    }

    /// <summary> ブラックアウトが終了したとき </summary>
    public void BlackTweenFinished()
    {
        TextClose();
        StartCoroutine(StageClear());
    }

    
    public void OnUpShelfphoto()
    {
        st04tween.photo.PlayForward();
    }

    public void OnItemKey()
    {
        st04up.itemkey.SetActive(false);
        ItemGet("item_4_key");
        UpscreenShow("item_4_key");
        TextShow("アイテムゲット時St04", 0, true);
    }

    public void OnUpScr04Shelf()
    {
        // isshelflock stays false until the key is used on the shelf. After that, taps go to the
        // base OnCommonScr04Shelf.
        if (!isshelflock)
        {
            if (item.item_state.Contains("item_4_key_u"))
            {
                AudioController.Play("input_key");
                ItemUse("item_4_key");
                isshelflock = true;
                TextShow("共通セリフ", 0, true);
            }
        }
        else
        {
            OnCommonScr04Shelf();
        }
    }

    public void OnItemDiary()
    {
        st04up.itemdiary.SetActive(false);
        ItemGet("item_4_diary");
        UpscreenShow("item_4_diary");
        TextShow("アイテムゲット時St04", 2, true);
    }

    public void OnUpItemDiary()
    {
        AudioController.Play("st_3_4_diaryopen");
        UpscreenShow("Up_St04_DiaryOpen", "upscreen", true);
        TextShow("ステージ04セリフ", 4, true);
    }

    public void OnShutterInput()
    {
        UpscreenShow("Up_Scr03_Shutter_Input", "upscreen", true);
    }

    public void InputAfter()
    {
        inputcnt++;
        TextShow("共通セリフ", 0, true);
    }

    IEnumerator IInputAfter()
    {
        yield return new WaitForSeconds(0.8f);

        TextClose();

        AudioController.PauseMusic();
        AudioController.Play("st_4_shutteropen");
        st04tween.shutter.PlayForward();

        yield return new WaitForSeconds(1.2f);

        AudioController.Play("shock1");
        main_camera.GetComponent<Animator>().Play("move2");

        yield return new WaitForSeconds(1.2f);

        AudioController.UnpauseMusic();
        TextShow("ステージ04セリフ", 7, true);
        // This final step arms the back-press chain that leads to the stage clear.
        clearcnt++;
    }
}
