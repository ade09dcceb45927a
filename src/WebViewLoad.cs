/*
 * Wraps an Android Java plugin that shows web pages, alert dialogs and image shares, and exposes
 * methods that UI buttons can call. The plugin class and its instance are created on first use and
 * cached in static fields. The class is handed the current Unity activity before its singleton is
 * fetched. The public open methods size the native web view from a button strip's pixel height,
 * show the panel and pass a URL; closing hides the panel and asks the plugin to close. Java
 * callbacks arrive through AndroidJavaProxy subclasses that forward an int to optional C#
 * handlers, and other platforms skip the native calls.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class WebViewLoad : MonoBehaviour 
{
	/// <summary>
	/// Assigned in Awake, so it holds the instance that woke most recently.
	/// </summary>
	public static WebViewLoad Inst;

	#region Plugin native
	private const string pluginName = "com.webview.MyPlugin";
	private static AndroidJavaClass _pluginClass;
	private static AndroidJavaObject _pluginInstance;
	public static AndroidJavaClass PluginClass {
		get
		{
			if (_pluginClass == null)
			{
				// mainActivity is set on the Java class before any getInstance call, because
				// PluginInstance always reaches the class through this getter first.
				_pluginClass = new AndroidJavaClass(pluginName);
				AndroidJavaObject mainActivity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject> ("currentActivity");
				_pluginClass.SetStatic("mainActivity", mainActivity);
			}
			return _pluginClass;
		}
	}

	public static AndroidJavaObject PluginInstance {
		get
		{
			if (_pluginInstance == null)
			{
				_pluginInstance = PluginClass.CallStatic<AndroidJavaObject>("getInstance");
			}
			return _pluginInstance;
		}
	}
	#endregion

	//---------------------------------------------
	// Callbacks
	//---------------------------------------------
	private class AlertViewCallback : AndroidJavaProxy
	{
		private Action<int> alertHandler;
		/// <summary>
		/// Binds to the plugin's nested AlertViewCallback interface; if the handler is null, taps
		/// are only logged.
		/// </summary>
		public AlertViewCallback(Action<int> alertHandlerIn) : base(pluginName + "$AlertViewCallback")
		{
			alertHandler = alertHandlerIn;
		}
		public void onButtonTapped(int index)
		{
			Debug.Log("Button tapped: "+index);
			if (alertHandler != null)
			{
				alertHandler(index);
			}
		}
	}
	
	// Callback for image share
	private class ShareImageCallback : AndroidJavaProxy
	{
		private Action<int> shareHandler;
		/// <summary>
		/// Binds to the plugin's nested ShareImageCallback interface and clears the sharing flag
		/// when a result arrives.
		/// </summary>
		public ShareImageCallback(Action<int> shareHandlerIn) : base(pluginName + "$ShareImageCallback")
		{
			shareHandler = shareHandlerIn;
		}
		public void onShareComplete(int result)
		{
			Debug.Log("ShareComplete:" + result);
			isSharingScreenShot = false;
			if (shareHandler != null)
			{
				shareHandler(result);
			}
		}
	}

	//---------------------------------------------
	// Plugin wrapper methods
	//---------------------------------------------

	//----------
	// AlertView
	//----------
	private void showAlertDialog(string[] strings, Action<int> handler=null)
	{
		// With fewer than three strings the method logs an error and shows nothing.
		if (strings.Length < 3)
		{
			Debug.LogError("AlertView requires at least 3 strings");
			return;
		}
		
		if (Application.platform == RuntimePlatform.Android)
		{
			PluginInstance.Call("showAlertView", strings, new AlertViewCallback(handler));
		}
		else
		{
			Debug.LogWarning("AlertView not supported on this platform");
		}
	}

	//--------------
	//  ScreenShare
	//--------------
	private System.Collections.IEnumerator waitForEndOfFrame(string caption, Action<int> shareComplete){
		// Waiting for the end of the frame lets the screenshot capture the fully rendered frame.
		yield return new WaitForEndOfFrame();
		
		Texture2D screenImage = ScreenCapture.CaptureScreenshotAsTexture();
		Debug.Log("Image size: " + screenImage.width.ToString() + " x " + screenImage.height.ToString());
		
		byte[] pngImage = screenImage.EncodeToPNG();
		Debug.Log("PNG size: " + pngImage.Length.ToString());

		if (Application.platform == RuntimePlatform.Android)
		{
			PluginInstance.Call("shareImage", pngImage, caption, new ShareImageCallback(shareComplete));
		}
		
		// The texture is destroyed once its PNG bytes exist, on every platform, including those
		// where nothing is shared.
		Destroy(screenImage);
	}

	private static bool isSharingScreenShot = false;

	//----------
	// WebView
	//----------

	public void OpenWebView(string URL, int height, int pixelShift) {
		if (Application.platform == RuntimePlatform.Android)
		{
			PluginInstance.Call ("showWebView", URL, height, pixelShift);
		}
	}

	public void CloseWebView(Action<int> closeComplete) {
		if (Application.platform == RuntimePlatform.Android)
		{
			PluginInstance.Call ("closeWebView");
		}
		else
		{
			// Off Android, closeComplete runs at once with 0; on Android this method never invokes
			// it.
			closeComplete.Invoke (0);
		}
	}

	public RectTransform webPanel;
	public RectTransform buttonStrip;

	public void OpenWebView(string URL) { 

		Canvas canvas = this.buttonStrip.GetComponentInParent<Canvas> ();

		// Converts the strip's height from canvas units to screen pixels, and the +0.5 rounds to
		// the nearest pixel: 100 units at scale 2.5 gives 250.5, which casts to 250.
		float  iPhonePixel  =  ( this.buttonStrip.rect.height * canvas.scaleFactor ) + 0.5F;
		var height = (int)iPhonePixel;

		// A scale of one shows the panel, and CloseWebView hides it again by scaling it to zero
		// without deactivating it.
		webPanel.gameObject.transform.localScale = Vector3.one;

		// With Screen.height 1920 the web view gets height 1670 and shift 250, which leaves the
		// strip's pixels uncovered.
		OpenWebView (URL,(Screen.height - height),height);
	}

	public  void CloseWebView(){
        RummySoundManager.Inst.OnClickBtnSound();
        webPanel.gameObject.transform.localScale = Vector3.zero;

		CloseWebView (result => 
			{
					});
	}

	public Text HeaderTxt ;


	public void PrivacyPolicies()
	{
        RummySoundManager.Inst.OnClickBtnSound();
        Debug.Log("<Color><b> ♦♦ Webview PrivacyPolicies ♦♦ </b></Color>");
		HeaderTxt.text = "Privacy Policy";
		OpenWebView ("https://www.ELDAVEX.example/privacy-policy.html");
	}

    public void TermsCondition()
    {
        RummySoundManager.Inst.OnClickBtnSound();
        Debug.Log("<Color><b> ♦♦ Webview TermsCondition ♦♦ </b></Color>");
		HeaderTxt.text = "Terms & Conditions";
		OpenWebView ("https://www.ELDAVEX.example/terms-and-conditions.html");

    }

	public void OpenPdf()
	{
		// The PDF address is appended to a viewer query so that it loads as an embedded web page.
		string googleGrp = "https://docs.google.com/gview?embedded=true&url=";
		string pdfURL = "https://www.tutorialspoint.com/android/android_tutorial.pdf";
		Debug.Log("<Color><b> ♦♦ Webview OpenPdf ♦♦ </b></Color>");
		HeaderTxt.text = "Rules";
		OpenWebView ( googleGrp+pdfURL );
	}

	void Awake(){
		Inst = this;
	}
}
