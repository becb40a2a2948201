/*
 * Draws the native map into an off-screen texture shown on this object's renderer. OnInit sizes
 * the texture and an orthographic camera to the screen and then starts a coroutine. At the end of
 * every frame that coroutine binds the texture, clears it to white, asks the native plugin through
 * a render event to draw, and then fires gRenderOverDelegate.
 */
using UnityEngine;
using System.Collections;
using System.Runtime.InteropServices;

public class MapRender : MonoBehaviour
{
    public Camera mMapCamera;

    [DllImport("UnityMapRender")]
    private static extern System.IntPtr GetRenderMapEventFunction();

    protected MapManager mMapManager;
    protected RenderTexture mMapTexture;

    public static System.Action gRenderOverDelegate;

    public void OnInit(MapManager manager)
    {
        mMapManager = manager;
        mMapCamera = Camera.main;

        ReSize(Screen.width, Screen.height);

        StartCoroutine(RenderMap());
    }

    IEnumerator RenderMap()
    {
        while(true)
        {
            yield return new WaitForEndOfFrame();
            Graphics.SetRenderTarget(mMapTexture);
            GL.Clear(true, true, Color.white);
            GL.IssuePluginEvent(GetRenderMapEventFunction(), (int)EventCommand.RENDER_MAP);

            if (gRenderOverDelegate != null)
            {
                gRenderOverDelegate();
            }
        }
    }
    
    void ReSize(int wight,int height)
    {
        if (mMapTexture != null && mMapTexture == RenderTexture.active)
        {
            RenderTexture.active = null;
        }
        // A texture is created only when none exists yet.
        if (mMapTexture == null)
        {
            mMapTexture = new RenderTexture(wight, height, 24);
            if (!mMapTexture.IsCreated())
            {
                mMapTexture.Create();
            }
        }

        this.mMapCamera.orthographic = true;
        // Using half the height, integer-divided (1920 px gives 960), makes one world unit equal
        // one pixel; the quad is then scaled to the camera's pixel size so it fills the view.
        this.mMapCamera.orthographicSize = height/2;

        this.transform.localScale = new Vector3(this.mMapCamera.pixelWidth, this.mMapCamera.pixelHeight, 1);
        this.GetComponent<Renderer>().material.mainTexture = mMapTexture;

        mMapManager.mMapNative.SetMapSize(wight, height);
    }

    void OnDestroy()
    {
        StopCoroutine("RenderMap");
        if (mMapTexture == RenderTexture.active)
        {
            RenderTexture.active = null;
        }
        Destroy(mMapTexture);
    }
}
