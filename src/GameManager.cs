using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// Base of every stage and ending manager: the tool bar, the item bar and its selection, the up screens
/// with their history, the text window, location moves, and pointer taps routed to Gimmic.
/// </summary>
public abstract class GameManager : MonoBehaviour
{
    #region valiable
    [Header("共通変数")]
    public UiObj ui;
    public ItemObj item;
    public UpScreenObj up_screen;
    public BtnObj btn;

    /// <summary> Holds the Camera for taps and the Animator whose "move2" shakes the view. </summary>
    public GameObject main_camera;
    public int location_index;
    /// <summary> Screen_00, Screen_01, ... </summary>
    public List<GameObject> locations;
    /// <summary> The common Scr04 shelf: 0 open, 1 closed. </summary>
    public GameObject[] comm_scr04_shelf;

    [System.Serializable]
    public class UiObj
    {
        public ToolObj tool;
        public UI_Fade fade;
        public TextObj text;
        /// <summary> Shows while EventMode holds taps off. </summary>
        public GameObject event_block;
    }

    [System.Serializable]
    public class ToolObj
    {
        /// <summary> The whole tool bar. </summary>
        public GameObject obj;
        public ToolBtnObj top;
        public ToolBtnObj action;
        public ToolBtnObj move;
    }

    [System.Serializable]
    public class ToolBtnObj
    {
        public GameObject obj;
    }

    [System.Serializable]
    public class TextObj
    {
        public GameObject obj;
        public UILabel label;
    }

    [System.Serializable]
    public class ItemObj
    {
        /// <summary> Every held item, the selected one with "_u" appended. </summary>
        public string item_state = string.Empty;
        /// <summary> The item bar's slots, each with a Collider2D and a SpriteRenderer. </summary>
        public List<GameObject> slots;
    }

    [System.Serializable]
    public class UpScreenObj
    {
        /// <summary> Name of the up screen showing, empty when none. </summary>
        public string now_up = string.Empty;
        public List<GameObject> upscreens;
        public List<GameObject> itemviews;
    }

    [System.Serializable]
    public class BtnObj
    {
        /// <summary> Taps on the top screen do nothing while set. </summary>
        public bool top_limiter;
        /// <summary> Taps on the item bar do nothing while set. </summary>
        public bool item_limiter;
    }

    /// <summary> The item in each slot, null when the slot is free. </summary>
    string[] slot_items;
    int selected = -1;
    GameObject up_now;
    readonly List<GameObject> up_history = new List<GameObject>();
    bool event_mode;
    bool up_stop;
    Dictionary<string, string> texts;
    string text_key;
    int text_num;
    #endregion

    void Awake()
    {
        slot_items = new string[item.slots.Count];
        texts = new Dictionary<string, string>();
        foreach (string row in Resources.Load<TextAsset>("TextData").text.Split('\n'))
        {
            string[] cols = row.TrimEnd('\r').Split('\t');
            if (cols.Length == 3)
            {
                texts[cols[0] + "_" + cols[1]] = cols[2];
            }
        }
    }

    /// <summary> Each manager shows its own tools after this; it ends when the screen has faded in. </summary>
    protected virtual IEnumerator Start()
    {
        ui.tool.top.obj.SetActive(false);
        ui.tool.action.obj.SetActive(false);
        ui.tool.move.obj.SetActive(false);
        TextClose();
        UpscreenClose(true);
        for (int i = 0; i < locations.Count; i++)
        {
            locations[i].SetActive(i == 0);
        }
        location_index = 0;
        ui.fade.Init();
        ui.fade.i_fade.color = Color.black;
        yield return StartCoroutine(ui.fade.FadeIn(1.0f));
    }

    /// <summary> A pointer press: the object hit on the top screen is obj3d, the item-bar slot is obj2d. </summary>
    void Update()
    {
        if (!Input.GetMouseButtonDown(0) || event_mode)
        {
            return;
        }
        Camera cam = main_camera.GetComponent<Camera>();
        Transform obj3d = null;
        Transform obj2d = null;
        RaycastHit hit;
        if (!up_stop && !btn.top_limiter && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit))
        {
            obj3d = hit.transform;
        }
        Collider2D slot = Physics2D.OverlapPoint(cam.ScreenToWorldPoint(Input.mousePosition));
        if (slot != null)
        {
            obj2d = slot.transform;
        }
        if (obj3d != null || obj2d != null)
        {
            Gimmic(obj3d, obj2d);
        }
    }

    /// <summary> An item-bar tap selects that slot's item; a tap on the item already selected shows it. </summary>
    protected virtual void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        if (obj2d == null || btn.item_limiter)
        {
            return;
        }
        int num = item.slots.FindIndex(s => s.transform == obj2d);
        if (num < 0 || slot_items[num] == null)
        {
            return;
        }
        if (num == selected)
        {
            UpscreenShow(slot_items[num], "item", true);
        }
        else
        {
            selected = num;
            ItemStateUpdate();
        }
    }

    /// <summary> Runs on each location move. </summary>
    protected abstract void StageUpdate();

    public virtual void LocationEvent(int screen_num)
    {
        locations[location_index].SetActive(false);
        locations[screen_num].SetActive(true);
        location_index = screen_num;
        StageUpdate();
    }

    public void OnScrTapMove(int num)
    {
        TextClose();
        UpscreenClose(true);
        LocationEvent(num);
    }

    public void LocationMove(string name)
    {
        OnScrTapMove(locations.FindIndex(l => l.name == name));
    }

    public void ItemGet(string name, bool b = false, bool sound = true)
    {
        int num = System.Array.IndexOf(slot_items, null);
        slot_items[num] = name;
        ItemStateUpdate();
        if (sound)
        {
            AudioController.Play("itemget");
        }
    }

    /// <summary> Takes the item out of its slot, selected or not. </summary>
    public void ItemUse(string name)
    {
        int num = System.Array.IndexOf(slot_items, name);
        if (num < 0)
        {
            return;
        }
        slot_items[num] = null;
        if (num == selected)
        {
            selected = -1;
        }
        ItemStateUpdate();
    }

    void ItemStateUpdate()
    {
        item.item_state = string.Empty;
        for (int i = 0; i < slot_items.Length; i++)
        {
            SpriteRenderer sr = item.slots[i].GetComponent<SpriteRenderer>();
            sr.enabled = slot_items[i] != null;
            sr.color = i == selected ? Color.gray : Color.white;
            if (slot_items[i] != null)
            {
                item.item_state += slot_items[i] + (i == selected ? "_u," : ",");
            }
        }
    }

    /// <summary> type "upscreen" or "item": opens over the up screen showing, which goes into the history. </summary>
    public void UpscreenShow(string name, string type = "upscreen", bool sound = false)
    {
        List<GameObject> list = type == "item" ? up_screen.itemviews : up_screen.upscreens;
        GameObject obj = list.Find(o => o.name == name);
        if (up_now != null)
        {
            up_now.SetActive(false);
            up_history.Add(up_now);
        }
        up_now = obj;
        up_now.SetActive(true);
        up_screen.now_up = name;
        if (sound)
        {
            AudioController.Play("up");
        }
    }

    public void UpscreenClose(bool all = true)
    {
        foreach (GameObject o in up_screen.upscreens)
        {
            o.SetActive(false);
        }
        foreach (GameObject o in up_screen.itemviews)
        {
            o.SetActive(false);
        }
        up_history.Clear();
        up_now = null;
        up_screen.now_up = string.Empty;
    }

    /// <summary> Closes the up screen showing and reopens the one it was opened over. </summary>
    public void UpscreenBack()
    {
        if (up_now == null)
        {
            return;
        }
        up_now.SetActive(false);
        up_now = null;
        up_screen.now_up = string.Empty;
        if (up_history.Count > 0)
        {
            up_now = up_history[up_history.Count - 1];
            up_history.RemoveAt(up_history.Count - 1);
            up_now.SetActive(true);
            up_screen.now_up = up_now.name;
        }
    }

    public virtual void BackBtnAction()
    {
        TextClose();
        UpscreenBack();
    }

    /// <summary> Shows line num of text set key; the block goes on through the following indices. </summary>
    public void TextShow(string key, int num = 0, bool b = true)
    {
        text_key = key;
        text_num = num;
        ui.text.label.text = texts[key + "_" + num];
        ui.text.obj.SetActive(true);
    }

    /// <summary> The text window's button: the next line of the block, else close and run text_gimmic. </summary>
    public virtual void TapBtnAction(string text_gimmic = "")
    {
        if (texts.ContainsKey(text_key + "_" + (text_num + 1)))
        {
            TextShow(text_key, text_num + 1);
            return;
        }
        TextClose();
        if (!string.IsNullOrEmpty(text_gimmic))
        {
            Gimmic(GameObject.Find(text_gimmic).transform);
        }
    }

    public void TextClose()
    {
        ui.text.obj.SetActive(false);
    }

    /// <summary> While on, taps are held off and the event blocker shows. </summary>
    public void EventMode(bool on)
    {
        event_mode = on;
        ui.event_block.SetActive(on);
    }

    /// <summary> While on, taps on the up screen are held off. </summary>
    public void UpEventStop(bool stop)
    {
        up_stop = stop;
    }

    /// <summary> Saves ClearStage&lt;N&gt; (N from the scene's name, Stage03 is 3) and goes to the stage select. </summary>
    protected IEnumerator StageClear()
    {
        PlayerPrefs.SetInt("ClearStage" + int.Parse(SceneManager.GetActiveScene().name.Replace("Stage", string.Empty)), 1);
        yield return StartCoroutine(SceneMove("Select"));
    }

    protected IEnumerator SceneMove(string scene)
    {
        AudioController.StopMusic(1.0f);
        yield return StartCoroutine(ui.fade.FadeOut(1.0f));
        SceneManager.LoadScene(scene);
    }

    public void OnCommonScr04Shelf()
    {
        bool open = !comm_scr04_shelf[0].activeSelf;
        AudioController.Play("comm_drawer_01");
        comm_scr04_shelf[0].SetActive(open);
        comm_scr04_shelf[1].SetActive(!open);
    }
}
