/*
 * Decides whether to show an ad page and, if it may, overlays a WebViewObject on a sprite's
 * on-screen area and loads a URL into it. Awake reads the show rate and the checked package from
 * Act.ActData and adds the install checker and web view. EnableDisplay must run first, since only
 * its success path loads the page and sets isinit; Display, Close and Reload do nothing until
 * then.
 */
using System;
using System.Text;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class ActPackage_ : MonoBehaviour
{
  [SerializeField] private GameObject frame;
  [SerializeField] private UIBasicSprite sprite;

  public delegate void UniWebComplete(bool success);
  
  private bool view_stat;
  private bool autoshow;
  private int rate;
  private string installed;
  private InstallCheckPlugin ic;
  private WebViewObject webviewobj;
  private UniWebView uniwebview;
  private string errmessage;
  private Collider2D spritecoll2d;
  private bool isinit;
  private UniWebViewEdgeInsets insets;

  public UniWebComplete OnUniWebComplete;
  /// <summary>
  /// Keeps the frame's active state and the web view's visibility in step.
  /// </summary>
  public bool ViewStat
    {
      get { return frame.activeSelf; }
      set { frame.SetActive(value); if (webviewobj != null) webviewobj.SetVisibility(value); }
    }
  protected void Awake()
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
        webviewobj.Init(msg => Debug.Log(string.Format("CallFromJS[{0}]", msg)), false, string.Empty, null, null, true);
      }
  }
  protected void Start()
  {
  }
  public bool EnableDisplay()
  {
    // Random.Range with ints returns 1 to 9, so a rate of 5 passes on 1 to 4, four times in nine;
    // a rate of 1 or less never passes.
    if (AdUtility.IsAd && !ic.isInstalled(installed) && UnityEngine.Random.Range(1, 10) < rate)
      {
        SetUniWebViewMargin();
        Debug.Log("ActAd: Display OK");
        return true;
      }
    Debug.Log("ActAd: dont Displayed");
    spritecoll2d.enabled = false;
    return false;
  }
  public void Display()
  {
    if (!isinit)
      return;
    Debug.Log("ActPackage--->Display start!!!!!!!");
    ViewStat = true;
  }
  public void Close()
  {
    if (!isinit)
      return;
    Debug.Log("ActPackage--->Close start!!!!!!!");
    ViewStat = false;
  }
  private void SetUniWebViewMargin()
  {
    var minPos = UICamera.mainCamera.WorldToScreenPoint(spritecoll2d.bounds.min);
    var maxPos = UICamera.mainCamera.WorldToScreenPoint(spritecoll2d.bounds.max);
    
    // Margins are pixel gaps from screen edges to the sprite bounds; with a screen 1080 wide and
    // maxPos.x 980, right is 100.
    var left = (int)minPos.x;
    var top = (int)minPos.y;
    var right = Screen.width - (int)maxPos.x;
    var bottom = Screen.height - (int)maxPos.y;
    
    spritecoll2d.enabled = false;
    webviewobj.SetMargins(left, bottom, right, top);
    // If loading throws, isinit stays false, leaving Display, Close and Reload inert.
    try
      {
        webviewobj.LoadURLWithData(GetAccessURL());
        isinit = true;
      }
    catch(Exception)
      {
        isinit = false;
      }
  }
  private string GetAccessURL()
  {
    string fid = "10231";
    // Trims the base URL's trailing slash and removes "restaurant" before appending the path and
    // query.
    string url = PublicMethod.StringBuild(ServerExamination.BaseURL.TrimEnd('/').Replace("restaurant", string.Empty), "api/escape/actpackage.php", "?fid=", fid, "&os=", "android", "&version=", "102", "&unique_id=", Crypt.Decrypt(PlayerPrefs.GetString("クッキー")));
    Debug.Log("ActWebViewURL------>URL：" + url);
    return url;
  }

  /// <summary>
  /// Unlike Display, shows the frame without checking isinit.
  /// </summary>
  public void LoadUniWebView()
  {
    ViewStat = true;
  }

  public void Reload()
  {
    if (isinit) webviewobj.LoadURLWithData(GetAccessURL());
  }
}
