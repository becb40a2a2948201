/*
 * Shows a URL in a UniWebView kept on a child object named "Web", optionally behind the loading
 * panel. Open creates the object and the view on first use, or after a failed load destroyed them,
 * and wires the load, close and insets handlers once per view. OnLoadComplete and OnCloseView then
 * close the loading panel.
 */
using UnityEngine;

public class WebManager : SingletonBehaviour<WebManager>
{
    protected GameObject mUniWebObj;
    protected UniWebView mUniWebView;
    protected bool mShowLoading;
    public void Open(string url, bool showloading = true)
    {
        mShowLoading = showloading;
        if (showloading)
        {
            SingletonUI<LoadingPanel>.Instance.Open(string.Empty, 0.5f, true);
        }
        else
        {
            SingletonUI<LoadingPanel>.Instance.Close();
        }
        if (mUniWebObj == null)
        {
            mUniWebObj = new GameObject("Web");
            mUniWebObj.transform.SetParent(transform);
        }
        if (mUniWebView == null)
        {
            mUniWebView = mUniWebObj.AddComponent<UniWebView>();
            // Handlers are attached only when the component is created, so repeated Open calls do
            // not add them again.
            mUniWebView.OnLoadComplete += OnLoadComplete;
            mUniWebView.OnWebViewShouldClose += OnCloseView;
            mUniWebView.InsetsForScreenOreitation += InsetsForScreenOreitation;
            mUniWebView.toolBarShow = true;
        }
        mUniWebView.url = url;
        mUniWebView.Load();
        mUniWebView.Show(false, UniWebViewTransitionEdge.None, 0.4f, null);
    }

    // Completion handler will be invoked once the loading is completed with success parameter indicating what happened.
    // If success is false, you can also check errorMessage for details.
    void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
    {
        if (mShowLoading)
        {
            SingletonUI<LoadingPanel>.Instance.Close();
        }
        if (!success)
        {
            Debug.Log("Something wrong in webview loading: " + errorMessage);
            // Destroying the object also removes the view, so both fields read as null and the
            // next Open rebuilds them.
            Destroy(mUniWebObj);
        }
    }

    bool OnCloseView(UniWebView webView)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        webView.CleanCache();
        webView.Stop();
        return true;
    }

    UniWebViewEdgeInsets InsetsForScreenOreitation(UniWebView webView, UniWebViewOrientation orientation)
    {
        // Zero insets on every edge, for any orientation.
        return new UniWebViewEdgeInsets(0, 0, 0, 0);
    }
}
