// The start: does the engine's part for the Title scene. It builds the scene as the engine opens it, loads
// it, runs the loop until the menu buttons show, presses Start as its button would, and ends when the next
// scene loads. What it prints is what the stand-ins log.
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        EngineLoop.RegisterScene("Title", TitleScene.Build);
        SceneManager.LoadScene("Title");
        EngineLoop.Frame();
        TitleManager title = GameObject.Find("TitleManager").GetComponent<TitleManager>();
        EngineLoop.RunUntil(() => title.btns.value == title.btns.to);
        title.OnStartBtn();
        EngineLoop.RunUntil(() => EngineLoop.loaded.Count > 1);
    }
}

public static class TitleScene
{
    /// <summary> Objects inactive, fields set, then activated, as the engine opens the scene. </summary>
    public static void Build()
    {
        UICamera.mainCamera = new GameObject("UICamera").AddComponent<Camera>();
        GameObject go = new GameObject("TitleManager");
        go.SetActive(false);
        TitleManager title = go.AddComponent<TitleManager>();
        title.fade = new GameObject("Fade").AddComponent<UI_Fade>();
        title.actpackage = Panel<ActPackage_>("ActPackage");
        title.escape = new GameObject("EscapeBanner").AddComponent<AdEscapeBanner>();
        title.block = new GameObject("Block");
        title.titles = new GameObject("Titles").AddComponent<TweenAlpha>();
        title.btns = new GameObject("Btns").AddComponent<TweenAlpha>();
        title.caution = new GameObject("Caution").AddComponent<TweenAlpha>();
        go.SetActive(true);
    }

    /// <summary> A cross-promotion panel (ActPackage_ or OsusumePack) with its frame and its sprite's area. </summary>
    public static T Panel<T>(string name) where T : MonoBehaviour
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        T panel = go.AddComponent<T>();
        GameObject sprite = new GameObject(name + "Sprite");
        sprite.transform.position = new Vector3(540, 960);
        sprite.AddComponent<Collider2D>().size = new Vector3(800, 1200, 0);
        EngineLoop.Set(panel, "frame", new GameObject(name + "Frame"));
        EngineLoop.Set(panel, "sprite", sprite.AddComponent<UIBasicSprite>());
        go.SetActive(true);
        return panel;
    }
}
