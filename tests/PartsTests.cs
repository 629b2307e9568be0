/*
 * Checks small scene parts: shelves that toggle open and shut with sounds, a tap effect that
 * bursts at the pointer and trails while held, web-view ad panels gated by a display rate and an
 * installed-package check, and the CheckInteger extension. Panel sets UICamera.mainCamera and
 * builds either panel type as dynamic, so one test body calls the same members on both.
 */
using System;
using UnityEngine;
using Xunit;

public class PartsTests : Scene
{
    [Fact]
    public void Shelves_ToggleOpenAndClosed()
    {
        LoftShelf loft = Add<LoftShelf>("LoftShelf");
        loft.shelftopopen = Go("Top");
        loft.shelfleftopen = Go("Left");
        loft.shelfrightopen = Go("Right");
        loft.LoftShelfInit();
        // Init closes all three loft shelves.
        Assert.False(loft.shelftopopen.activeSelf || loft.shelfleftopen.activeSelf || loft.shelfrightopen.activeSelf);
        loft.OnTopShelf();
        loft.OnLeftShelf();
        loft.OnLeftShelf();
        loft.OnLeftShelf();
        loft.OnRightShelf();
        loft.OnRightShelf();
        // One tap on top and three on left leave both open, while two taps on right leave it shut.
        Assert.True(loft.shelftopopen.activeSelf && loft.shelfleftopen.activeSelf);
        Assert.False(loft.shelfrightopen.activeSelf);

        Scr01Shelf shelf = Add<Scr01Shelf>("Scr01Shelf");
        shelf.topdoor = Go("TopDoor", false);
        shelf.topopen = Go("TopOpen");
        shelf.Scr01ShelfInit();
        shelf.OnTopShelfDoor();
        Assert.True(shelf.topopen.activeSelf && !shelf.topdoor.activeSelf);
        shelf.OnTopShelfDoor();
        Assert.True(shelf.topdoor.activeSelf && !shelf.topopen.activeSelf);
        shelf.btmdoor = Go("BtmDoor");
        shelf.btmopen = Go("BtmOpen", false);
        shelf.OnBtmShelfDoor();
        Assert.True(shelf.btmopen.activeSelf && !shelf.btmdoor.activeSelf);
        // Loft taps give 1 + 3 + 2 = 6 drawer sounds, then the three Scr01 door taps give three
        // shelf sounds.
        Assert.Equal("drawer drawer drawer drawer drawer drawer shelf shelf shelf", string.Join(" ", AudioController.played));
    }

    [Fact]
    public void TapEffect_FollowsPointerBurstsAndTrailsWhileHeld()
    {
        GameObject go = Go("TapEffect", false);
        TapEffect tap = go.AddComponent<TapEffect>();
        ParticleSystem burst = Add<ParticleSystem>("Burst");
        ParticleSystem trail = Add<ParticleSystem>("Trail");
        trail.Play();
        // Set fills each named field before activation, so the effect starts with them.
        EngineLoop.Set(tap, "obj", burst.gameObject);
        EngineLoop.Set(tap, "tapEffect", burst);
        EngineLoop.Set(tap, "drugEffect", trail);
        EngineLoop.Set(tap, "_camera", Add<Camera>("Camera"));
        EngineLoop.Set(tap, "emit", 30);
        go.SetActive(true);
        EngineLoop.Frame();
        // A frame with no press stops the trail that was playing.
        Assert.False(trail.isPlaying);
        EngineLoop.Press(300, 400);
        EngineLoop.Frame();
        // The burst moves to the pressed point, but with z 10 rather than the pointer's 0.
        Assert.Equal(new Vector3(300, 400, 10), burst.transform.position);
        // One press emits the configured 30 particles.
        Assert.Equal(30, burst.particleCount);
        Assert.True(trail.isPlaying);
        EngineLoop.Release();
        Assert.False(trail.isPlaying);
    }

    static dynamic Panel(Type type, string name)
    {
        UICamera.mainCamera = Add<Camera>("UICamera");
        return type == typeof(ActPackage_) ? TitleScene.Panel<ActPackage_>(name) : TitleScene.Panel<OsusumePack>(name);
    }

    [Theory]
    [InlineData(typeof(ActPackage_), "http://localhost/api/escape/actpackage.php?fid=10231&os=android&version=102&unique_id=c1")]
    [InlineData(typeof(OsusumePack), "http://localhost/restaurant/osusume/osusumepack.php?fid=10231&os=android&version=102&unique_id=c1")]
    public void Panel_ShowsPageOverSpriteAtRate10(Type type, string url)
    {
        // This rate lets the panel show, and the cookie appears in the address as unique_id=c1.
        Act.ActData.settings["actadrate"] = "10";
        PlayerPrefs.SetString("クッキー", "c1");
        dynamic panel = Panel(type, "Pack");
        GameObject.Find("PackSprite").transform.position = new Vector3(500, 1000);
        Assert.True(panel.EnableDisplay());
        WebViewObject web = ((Component)panel).GetComponent<WebViewObject>();
        // The margins follow from the PackSprite position set above.
        Assert.Equal(new[] { 100, 320, 180, 400 }, web.margins);
        Assert.Equal(url, web.url);
        panel.Display();
        Assert.True(panel.ViewStat && web.visible);
        panel.Close();
        Assert.False(panel.ViewStat || web.visible);
        panel.Reload();
        // Reload makes the second load.
        Assert.Equal(2, web.loads);
    }

    [Theory]
    [InlineData(typeof(ActPackage_))]
    [InlineData(typeof(OsusumePack))]
    public void Panel_StaysOffByDefaultOrWhenInstalled(Type type)
    {
        // Built before the rate is set, so default settings keep this panel off.
        dynamic off = Panel(type, "Off");
        Act.ActData.settings["actadrate"] = "10";
        Act.ActData.settings["actadpackage"] = "jp.app";
        // The installed package matches actadpackage, which keeps this panel off even at rate 10.
        InstallCheckPlugin.installed_packages.Add("jp.app");
        dynamic installed = Panel(type, "Installed");
        foreach (dynamic panel in new[] { off, installed })
        {
            Assert.False(panel.EnableDisplay());
            panel.Display();
            Assert.False(panel.ViewStat);
            // A panel that stays off never loads an address.
            Assert.Null(((Component)panel).GetComponent<WebViewObject>().url);
        }
        // The off panel's sprite collider is disabled as well.
        Assert.False(GameObject.Find("OffSprite").GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void CheckInteger_TrueWhenAnyValueMatches()
    {
        // True when the receiver equals any of the arguments; with no arguments the result is
        // false.
        Assert.True(3.CheckInteger(1, 3));
        Assert.True(1.CheckInteger(1, 3));
        Assert.False(2.CheckInteger(1, 3));
        Assert.False(3.CheckInteger());
    }
}
