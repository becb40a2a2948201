// Stand-in for UniWebView (web view plug-in): Load fetches the url with an HTTP GET (WWW) and reports load complete on a later frame; prints `webview:` lines.
using System;
using System.Collections;
using UnityEngine;

public class UniWebViewEdgeInsets
{
	public int top, left, bottom, right;

	public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight)
	{
		top = aTop;
		left = aLeft;
		bottom = aBottom;
		right = aRight;
	}
}

public class UniWebView : MonoBehaviour
{
	public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
	public delegate bool WebViewShouldCloseDelegate(UniWebView webView);
	public delegate UniWebViewEdgeInsets InsetsForScreenOreitationDelegate(UniWebView webView, UniWebViewOrientation orientation);

	public event LoadCompleteDelegate OnLoadComplete;
	public event WebViewShouldCloseDelegate OnWebViewShouldClose;
	public event InsetsForScreenOreitationDelegate InsetsForScreenOreitation;

	public string url;
	public bool toolBarShow;
	public bool visible;
	public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);
	Coroutine loading;

	public void Load()
	{
		Stop();
		Console.WriteLine("webview: load " + url);
		loading = StartCoroutine(Fetch(url));
	}

	IEnumerator Fetch(string address)
	{
		var www = new WWW(address);
		yield return www;
		loading = null;
		if (OnLoadComplete != null) OnLoadComplete(this, string.IsNullOrEmpty(www.error), www.error);
	}

	public void Stop()
	{
		if (loading != null) StopCoroutine(loading);
		loading = null;
	}

	public void Show(bool fade, UniWebViewTransitionEdge direction, float duration, Action finishAction)
	{
		if (InsetsForScreenOreitation != null)
			insets = InsetsForScreenOreitation(this, Screen.height >= Screen.width ? UniWebViewOrientation.Portrait : UniWebViewOrientation.LandScape);
		visible = true;
		Console.WriteLine("webview: show " + url);
		// The finish action runs at once and fade, direction and duration are ignored, whereas
		// UniWebView calls it after the show transition ends.
		if (finishAction != null) finishAction();
	}

	public void Hide()
	{
		visible = false;
		Console.WriteLine("webview: hide");
	}

	/// <summary>
	/// The body is empty here, whereas UniWebView clears the web view's cache.
	/// </summary>
	public void CleanCache() { }

	// The native side's message when the user closes the view (toolbar Done / back key).
	public void WebViewDone(string message)
	{
		if (OnWebViewShouldClose == null || OnWebViewShouldClose(this))
		{
			Hide();
			Destroy(this);
		}
	}
}
