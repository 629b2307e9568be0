// Stand-ins for the ad, web-view, install-check and server plug-ins. Ad services are not rebuilt: ads are
// on, as for a player who has not paid, and only a test's own call changes that. The web view loads
// nothing, the install check finds nothing installed unless a test marks it, and Crypt decodes nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AdUtility
{
    public static bool IsAd = true;
}

namespace AdExtension
{
    /// <summary> Instance is the live component of type T, null when none is in the scene. </summary>
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        public static T Instance;

        protected void Awake() { Instance = this as T; }
        protected void OnDestroy() { if (Instance == this) Instance = null; }
    }
}

public class AdInterstitial : AdExtension.Singleton<AdInterstitial>
{
    public static bool IsExclusion;

    public void Init() { Debug.Log("AdInterstitial Init"); }
    public void StageSelectAdShow() { Debug.Log("AdInterstitial StageSelectAdShow"); }
}

public class AdEscapeBanner : MonoBehaviour { }

namespace Act
{
    /// <summary> Settings a test may set; a missing "actadrate" reads 0, so the panels stay off. </summary>
    public static class ActData
    {
        public static readonly Dictionary<string, string> settings = new Dictionary<string, string>();

        public static int GetInt(string key)
        {
            return settings.TryGetValue(key, out string value) && int.TryParse(value, out int i) ? i : 0;
        }

        public static string GetString(string key)
        {
            return settings.TryGetValue(key, out string value) ? value : string.Empty;
        }
    }
}

public class InstallCheckPlugin : MonoBehaviour
{
    /// <summary> Packages a test marks installed. </summary>
    public static readonly HashSet<string> installed_packages = new HashSet<string>();

    public bool isInstalled(string package) { return installed_packages.Contains(package); }
}

/// <summary> Remembers what it is asked to do and loads nothing. </summary>
public class WebViewObject : MonoBehaviour
{
    public int[] margins;
    public bool visible;
    public string url;
    public int loads;

    public void Init(Action<string> cb, bool transparent = false, string ua = "", Action<string> err = null, Action<string> ld = null, bool enableWKWebView = false)
    {
        Debug.Log("WebView Init");
    }

    public void SetMargins(int left, int top, int right, int bottom) { margins = new[] { left, top, right, bottom }; }
    public void SetVisibility(bool v) { visible = v; }

    public void LoadURLWithData(string url)
    {
        Debug.Log("WebView load " + url);
        this.url = url;
        loads++;
    }
}

public class UniWebView { }

public class UniWebViewEdgeInsets { }

public static class ServerExamination
{
    /// <summary> Points at this machine. </summary>
    public static string BaseURL = "http://localhost/restaurant/";
}

public static class PublicMethod
{
    public static string StringBuild(params string[] parts) { return string.Concat(parts); }
}

/// <summary> No decoder is written: the text comes back as it was given. </summary>
public static class Crypt
{
    public static string Decrypt(string text) { return text; }
}
