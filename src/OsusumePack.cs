/*
 * Shows a web-view panel for a recommendation page, placed over a sprite's area. Awake reads the
 * display rate and package name from Act.ActData and adds the install-check and web-view
 * components. EnableDisplay decides whether to show the panel and, if so, sizes the web view to
 * the sprite and loads the page. Display, Close and Reload act only after that load call has
 * returned without an exception.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Kayac;
using DG.Tweening;

public class OsusumePack : MonoBehaviour
{
    [SerializeField] GameObject frame;
    [SerializeField] UIBasicSprite sprite;
    bool view_stat = false;
    bool autoshow;
    int rate;
    string installed;
    public bool ViewStat
    {
        // Visibility is read from the frame and written to both the frame and the web view.
        get
        {
            return frame.activeSelf;
        }
        set
        {
            frame.SetActive(value);
            if (webviewobj != null) webviewobj.SetVisibility(value);
        }
    }
    InstallCheckPlugin ic;
    WebViewObject webviewobj;
    UniWebView uniwebview;
    string errmessage;
    Collider2D spritecoll2d;
    bool isinit;
    UniWebViewEdgeInsets insets;

    void Awake()
    {
        errmessage = string.Empty;
        if (frame.activeSelf) frame.SetActive(false);
        rate = Act.ActData.GetInt("actadrate");
        installed = Act.ActData.GetString("actadpackage");
        ic = gameObject.AddComponent<InstallCheckPlugin>();
        spritecoll2d = sprite.GetComponent<Collider2D>();
        if (webviewobj == null)
        {
            webviewobj = gameObject.AddComponent<WebViewObject>();
            webviewobj.Init(msg =>
            {
                Debug.Log(string.Format("CallFromJS[{0}]", msg));
            });
        }
    }
    // Use this for initialization
    void Start()
    {
    }

    public bool EnableDisplay()
    {
        // Random.Range with int bounds excludes the upper bound, giving 1 to 9; with rate 5 the
        // rolls 1 to 4 pass, about 4 in 9. The sprite's collider is disabled on both paths.
        if (AdUtility.IsAd && !ic.isInstalled(installed) && UnityEngine.Random.Range(1, 10) < rate)
        {
            SetUniWebViewMargin();
            Debug.Log("ActAd: Display OK");
            return true;
        }
        else
        {
            Debug.Log("ActAd: dont Displayed");
            spritecoll2d.enabled = false;
            return false;
        }
    }

    public void Display()
    {
        if (!isinit) return;
        Debug.Log("ActPackage--->Display start!!!!!!!");
        ViewStat = true;
    }

    public void Close()
    {
        if (!isinit) return;
        Debug.Log("ActPackage--->Close start!!!!!!!");
        ViewStat = false;
    }

    void SetUniWebViewMargin()
    {
        // Margins are the distances from each screen edge to the collider's screen-space bounds:
        // on a 1080×1920 screen with bounds from (100, 200) to (980, 1700), left is 100, bottom
        // 200, right 100 and top 220.
        Vector3 min = UICamera.mainCamera.WorldToScreenPoint(spritecoll2d.bounds.min);
        Vector3 max = UICamera.mainCamera.WorldToScreenPoint(spritecoll2d.bounds.max);
        int left = (int)min.x;
        int bottom = (int)min.y;
        int right = Screen.width - (int)max.x;
        int top = Screen.height - (int)max.y;

        spritecoll2d.enabled = false;
        webviewobj.SetMargins(left, top, right, bottom);
        try
        {
            webviewobj.LoadURLWithData(GetAccessURL());
            isinit = true;
        }
        catch (Exception)
        {
            isinit = false;
        }
    }

    public delegate void UniWebComplete(bool success);

    public UniWebComplete OnUniWebComplete;

    string GetAccessURL()
    {
        string fid = "10231";

        // The query string is assembled from the base URL, the fixed parameters and the value
        // decrypted from the stored cookie entry.
        string accessURL = PublicMethod.StringBuild(ServerExamination.BaseURL
        , "osusume/osusumepack.php"
        , "?fid="
        , fid
        , "&os="
        , "android"
        , "&version="
        , "102"
        , "&unique_id="
        , Crypt.Decrypt(PlayerPrefs.GetString("クッキー"))
        );
        Debug.Log("ActWebViewURL------>URL：" + accessURL);
        return accessURL;
    }

    public void LoadUniWebView()
    {
        // Unlike Display, this does not check isinit.
        ViewStat = true;
    }

    public void Reload()
    {
        if (isinit) webviewobj.LoadURLWithData(GetAccessURL());
    }
}
