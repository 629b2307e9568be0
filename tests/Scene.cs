using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

// The engine stand-in's state is static: one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds scenes as the engine opens them (objects inactive, fields set, then activated) and drives the
/// loop. Every test class derives from it, so each test starts from a clean engine.
/// </summary>
public abstract class Scene
{
    public const int Slots = 6;

    protected Scene()
    {
        EngineLoop.Reset();
    }

    /// <summary> Registers the builder under the scene's name, loads it and runs its first frame. </summary>
    public static T Open<T>(string scene, Func<T> build)
    {
        T built = default(T);
        EngineLoop.RegisterScene(scene, () => built = build());
        SceneManager.LoadScene(scene);
        EngineLoop.Frame();
        return built;
    }

    public static GameObject Go(string name, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    /// <summary> An object with a Collider (or the given collider type) at a screen position, and a SpriteRenderer. </summary>
    public static GameObject Tappable(string name, float x, float y, bool active = true)
    {
        GameObject go = Go(name, active);
        go.transform.position = new Vector3(x, y);
        go.AddComponent<Collider>();
        go.AddComponent<SpriteRenderer>();
        return go;
    }

    public static UnityEvent Event(params UnityAction[] calls)
    {
        UnityEvent e = new UnityEvent();
        foreach (UnityAction call in calls) e.AddListener(call);
        return e;
    }

    /// <summary> The screen position of item-bar slot num. </summary>
    public static void TapSlot(int num)
    {
        EngineLoop.Tap(100 + 100 * num, 100);
    }

    /// <summary>
    /// A stage or ending manager with the common parts GameManager needs: tool bar, fade, text window, event
    /// blocker, item bar, locations Screen_00 to Screen_07, the camera, the common Scr04 shelf, and an up screen
    /// and an item view for each name given. `setup` sets the manager's own fields before it is activated.
    /// </summary>
    public static T Stage<T>(Action<T> setup, params string[] screens) where T : GameManager
    {
        GameObject go = Go(typeof(T).Name, false);
        T mana = go.AddComponent<T>();
        mana.ui = new GameManager.UiObj
        {
            tool = new GameManager.ToolObj
            {
                obj = Go("Tool"),
                top = new GameManager.ToolBtnObj { obj = Go("ToolTop") },
                action = new GameManager.ToolBtnObj { obj = Go("ToolAction") },
                move = new GameManager.ToolBtnObj { obj = Go("ToolMove") },
            },
            fade = Add<UI_Fade>("Fade"),
            text = new GameManager.TextObj { obj = Go("TextWindow") },
            event_block = Go("EventBlock", false),
        };
        mana.ui.text.label = mana.ui.text.obj.AddComponent<UILabel>();
        mana.item = new GameManager.ItemObj { slots = new List<GameObject>() };
        for (int i = 0; i < Slots; i++)
        {
            GameObject slot = Go("ItemSlot" + i);
            slot.transform.position = new Vector3(100 + 100 * i, 100, 0);
            slot.AddComponent<Collider2D>().size = new Vector3(90, 90, 1);
            slot.AddComponent<SpriteRenderer>();
            mana.item.slots.Add(slot);
        }
        mana.up_screen = new GameManager.UpScreenObj { upscreens = new List<GameObject>(), itemviews = new List<GameObject>() };
        foreach (string name in screens)
        {
            mana.up_screen.upscreens.Add(Go(name));
            mana.up_screen.itemviews.Add(Go(name));
        }
        mana.btn = new GameManager.BtnObj();
        mana.main_camera = Go("MainCamera");
        mana.main_camera.AddComponent<Camera>();
        mana.main_camera.AddComponent<Animator>();
        mana.locations = new List<GameObject>();
        for (int i = 0; i < 8; i++) mana.locations.Add(Go("Screen_0" + i));
        mana.comm_scr04_shelf = new[] { Go("Scr04ShelfOpen", false), Go("Scr04ShelfClose") };
        setup(mana);
        go.SetActive(true);
        return mana;
    }

    /// <summary> Runs the loop until the scene of that name has been loaded after the current one. </summary>
    public static bool LoadsScene(string name, float maxSeconds = 30f)
    {
        return EngineLoop.RunUntil(() => EngineLoop.loaded[EngineLoop.loaded.Count - 1] == name, maxSeconds);
    }
}
