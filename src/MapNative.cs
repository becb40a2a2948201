/*
 * Serves as the base for platform map backends: most map operations are virtual methods whose
 * default does nothing or returns a fixed value, so subclasses override what their platform
 * supports. The base itself implements a smoothed pan. MoveToLatLngAnimation stores the start and
 * destination, and OnUpdate, called each frame by MapManager, steps the current point toward the
 * destination and feeds it to MoveToLatLng until the blend factor reaches 1.
 */
using UnityEngine;

public class MapNative
{
    protected Transform mTransform;

    protected bool mMoveAnimating;
    protected LocationCoor mMoveDes;
    protected LocationCoor mCurrentDes;
    protected float mMoveCurrentFactor = 1.0f;


    public virtual void OnInit(Transform trans, int cameraDegree,int mapRotationDegree, int zoom )
    {
        mTransform = trans;
    }
    public virtual void OnDestroy()
    { }


    //设置地图的宽高度
    public virtual void SetMapSize(int wight, int height)
    { }

    //获取地图摄像机的角度
    public virtual float GetRotationMapCamera()
    {
        return 60;
    }
    //设置地图摄像机的角度
    public virtual void RotationMapCamera(float degree)
    {

    }
    //获取地图的角度
    public virtual float GetRotationMap()
    {
        return 200;
    }
    //设置地图的角度
    public virtual void RotationMap(float degree)
    {

    }
    //移动到某一经纬度
    public virtual void MoveToLatLng(double latitude, double longitude)
    {

    }

    //设置屏幕的转换的中心点
    public virtual void SetPointToMapCenter(int px, int py)
    {

    }
    //地图按像素移动
    public virtual void MoveMap(float xPixel, float yPixel)
    {

    }
    //地图缩放
    public virtual void ZoomMap(float amount)
    { }
    //地图缩放
    public virtual void ZoomMap(float amount, int px, int py)
    {
        // Sets the conversion centre first, so the zoom that follows works around that screen
        // point.
        SetPointToMapCenter(px, py);
        ZoomMap(amount);
    }
    //屏幕坐标转换成给定的坐标系的地图经纬度
    public virtual LocationCoor FromScreenToLocation(int px, int py)
    {
        return new LocationCoor();
    }
    //地图经纬度坐标转换成对应坐标系的屏幕坐标
    public virtual Vector3 FromLocationToScreen(double latitude, double longitude)
    {
        return new Vector3();
    }


    public virtual void StartNavigation(double start_latitude, double start_longitude, double end_latitude, double end_longitude)
    {

    }
    
    public virtual void StopNavigation() { }


    public void OnUpdate(float delta)
    {
        if (!mMoveAnimating)
            return;

        // Each frame replaces the current point with a blend toward the destination using a rising
        // factor, so the motion speeds up as it goes; at 60 fps the factor grows by about 0.05 per
        // frame. Coordinates are multiplied by 1000 for the float Lerp and scaled back by 0.001.
        float lng = Mathf.Lerp((float)(mCurrentDes.longitude * 1000), (float)(mMoveDes.longitude * 1000), mMoveCurrentFactor);
        float lat = Mathf.Lerp((float)(mCurrentDes.latitude * 1000), (float)(mMoveDes.latitude * 1000), mMoveCurrentFactor);
        mCurrentDes = new LocationCoor(lat * 0.001, lng * 0.001);
        MoveToLatLng(mCurrentDes.latitude, mCurrentDes.longitude);
        // A frame that starts with the factor at 1 or more lands exactly on the destination, and
        // the animation then stops.
        if (mMoveCurrentFactor >= 1)
            StopMoveAnimation();
        else
            mMoveCurrentFactor += delta*3;
    }

    public void StopMoveAnimation()
    {
        mMoveAnimating = false;
        mMoveCurrentFactor = 1.0f;
    }

    public void MoveToLatLngAnimation(LocationCoor lastloction,LocationCoor location)
    {
        // Identical start and end points start no animation.
        if(lastloction.latitude == location.latitude &&lastloction.longitude == location.longitude)
        {
            Debug.LogError("Sam");
            return;
        }
        Debug.LogError("Dis");
        mMoveAnimating = true;
        mMoveCurrentFactor = 0.0f;
        mMoveDes = new LocationCoor(location);
        mCurrentDes = new LocationCoor(lastloction);
    }
}
