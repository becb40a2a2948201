/*
 * Shows the live feed of the first camera device on a mesh seen by a dedicated orthographic
 * camera. Init sets the requested texture size and frame rate and should run before Start asks for
 * camera permission. Once permission is granted, every scene camera clears depth only, so the feed
 * stays visible beneath their content. Pause and RePlay stop and resume the feed and restore or
 * reapply those clear flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 手机相机
/// </summary>
public class PhoneCameraManager : SingletonBehaviour<PhoneCameraManager> {

    public class CameraFlag
    {
        public Camera camera;
        public CameraClearFlags flag;

        public CameraFlag(Camera camera,CameraClearFlags flag)
        {
            this.camera = camera;
            this.flag = flag;
        }
    }

    public Camera mPhoneCamera;
    public MeshRenderer mMeshRenderer;

    protected WebCamTexture mCamTexture;
    protected int wightTexture;
    protected int fpsScreen;

    protected List<CameraFlag> cameraFlags = new List<CameraFlag>();
    
    protected override void DoInit()
    {
        // Places this object 10000 units up, away from the rest of the scene.
        this.transform.localPosition = Vector3.up * 10000;
    }

    // Use this for initialization
    void Start () {
        //打开前置摄像头  
        WebCamDevice[] _WebCamDeviceList = WebCamTexture.devices;
        if (_WebCamDeviceList.Length > 0)
        {
            StartCoroutine(OpenCamera(_WebCamDeviceList[0].name));
        }
        else
        {
            Debug.LogError("无摄像头");
        }
    }

    IEnumerator OpenCamera(string name)
    {
        yield return Application.RequestUserAuthorization(UserAuthorization.WebCam);
        if (Application.HasUserAuthorization(UserAuthorization.WebCam))
        {
            for(int i = 0;i < Camera.allCameras.Length;++i)
            {
                cameraFlags.Add(new CameraFlag(Camera.allCameras[i],Camera.allCameras[i].clearFlags));
                Camera.allCameras[i].clearFlags = CameraClearFlags.Depth;
            }

            // wightTexture is used for both the requested width and height; if Init has not run,
            // it and the frame rate are still 0.
            mCamTexture = new WebCamTexture(name,wightTexture,wightTexture,fpsScreen);
            mCamTexture.anisoLevel = 3;
            mCamTexture.filterMode = FilterMode.Bilinear;
            mPhoneCamera.orthographic = true;
            // Half the screen height in world units gives one unit per pixel, so a 1920 pixel tall
            // screen gives a size of 960; the division is on ints, so 1081 gives 540.
            mPhoneCamera.orthographicSize = Screen.height / 2;
            mMeshRenderer.transform.localScale = new Vector3(mPhoneCamera.pixelHeight, mPhoneCamera.pixelWidth, 1f);
            mMeshRenderer.material.mainTexture = mCamTexture;
            mCamTexture.Play();
            mMeshRenderer.enabled = true;
        }
    }

    private void OnDestroy()
    {
        if (!mCamTexture)
        {
            return;
        }
        mCamTexture.Stop();
        Destroy(mCamTexture);
    }

    public void Init(int wight,int fps)
    {
        this.wightTexture = wight;
        this.fpsScreen = fps;
    }

    public void Pause()
    {
        // Pause and RePlay need the texture, which exists only after permission was granted.
        mCamTexture.Pause();
        mPhoneCamera.enabled = false;
        for (int i = 0; i < cameraFlags.Count; ++i)
        {
            cameraFlags[i].camera.clearFlags = cameraFlags[i].flag;
        }
    }

    public void RePlay()
    {
        mCamTexture.Play();
        mPhoneCamera.enabled = true;
        for (int i = 0; i < cameraFlags.Count; ++i)
        {
            cameraFlags[i].camera.clearFlags = CameraClearFlags.Depth;
        }
    }
}
