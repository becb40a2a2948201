/*
 * Turns touch and compass input into native map moves, zooms and rotations. MapManager calls
 * OnInit once, OnUpdate every frame and OnRelease on destroy. OnUpdate first applies the compass
 * heading when enabled, then decides whether the touch belongs to the map, sending one finger to
 * panning or finger rotation and two fingers to pinch zoom. mTouchOnePoint and mTouchTwoPoint
 * carry the previous touch positions between frames and are shared by these handlers.
 */
using UnityEngine;

public class MapTouch: MonoBehaviour
{
    protected MapManager mMapManager;

    public bool mEnableMoveMap;
    public bool mEnableZoomMap;
    public bool mEnableRotationMap = true;
    public bool mRotationMapByCompass = true;
    public bool mIsOperateMaping = false;

    protected Vector2 mTouchOnePoint;
    protected Vector2 mTouchTwoPoint;
    protected float mMapDegree;
    protected bool mCompassOpened;

    public void OnInit(MapManager manager)
    {
        mMapManager = manager;

        // The compass is stopped at release only if it was started here, which is judged by the
        // rotation flag as it stood at init.
        mCompassOpened = mEnableRotationMap;
        if (mEnableRotationMap)
        {
            OpenCompass(true);
        }
    }

    public void EnableRotationByCompass(bool enable)
    {
        mRotationMapByCompass = enable;
    }

    public void OnUpdate(float deltaTime)
    {
        if (mEnableRotationMap && mRotationMapByCompass)
        {
            RotationMapByCompass(deltaTime);
        }

        if (Input.touchCount <= 0)
        {
            mIsOperateMaping = false;
            return;
        }

        // A new gesture counts as a map operation only if its first touch is off the UI and off
        // map characters; once started, it lasts while any finger stays down.
        if (!mIsOperateMaping)
            mIsOperateMaping = IsClickMap(Input.GetTouch(0).position);
        else
            mIsOperateMaping = Input.touchCount > 0;

        if (mIsOperateMaping && Input.touchCount == 1)
        {
            TouchOne(Input.GetTouch(0).phase, Input.GetTouch(0).position);
        }
        else if (Input.touchCount == 2)
        {
            TouchTwo(Input.GetTouch(0).phase, Input.GetTouch(0).position, Input.GetTouch(1).phase, Input.GetTouch(1).position);
        }
    }

    protected void TouchOne(TouchPhase type, Vector2 pos)
    {
        if (mEnableMoveMap)
        {
            MoveMap(type, pos);
        }
        else if (mEnableRotationMap && !mRotationMapByCompass)
        {
            RotationMapByFinger(type, pos);
        }
        mIsOperateMaping = true;
    }

    protected void TouchTwo(TouchPhase type1, Vector2 pos1, TouchPhase type2, Vector2 pos2)
    {
        mIsOperateMaping = true;
        if (!mEnableZoomMap)
        {
            return;
        }

        if (type1 == TouchPhase.Moved && type2 == TouchPhase.Moved)
        {
            // Takes the ratio of the current finger spread to the previous one, minus one; fingers
            // 200 px apart that move to 220 px give 0.1. Jumps of 0.3 or more are ignored, and so
            // is the NaN that a zero previous spread produces.
            float amount = (pos2 - pos1).magnitude / (mTouchTwoPoint - mTouchOnePoint).magnitude - 1;

            if (Mathf.Abs(amount) < 0.3f)
            {
                Vector2 center = 0.5f * (pos2 + pos1);
                mMapManager.mMapNative.ZoomMap(amount, (int)center.x, (int)center.y);
            }
        }
        // Positions are stored on every phase, so a Began touch sets the baseline for the next
        // move.
        mTouchOnePoint = pos1;
        mTouchTwoPoint = pos2;
    }


    protected void RotationMapByFinger(TouchPhase type, Vector2 pos)
    {
        if (type == TouchPhase.Began)
        {
            mTouchOnePoint = pos;
            mMapDegree = mMapManager.mMapNative.GetRotationMap();
        }

        if (type == TouchPhase.Moved)
        {
            // Each pixel of horizontal drag adds one degree; starting at x 100 with rotation 30
            // and reaching x 150 asks for 80.
            mMapManager.mMapNative.RotationMap(mMapDegree + pos.x - mTouchOnePoint.x);
        }
    }

    private float degree;
    private float totledegree;

    protected void RotationMapByCompass(float deltaTime)
    {
        mMapDegree = SingletonBehaviour<CompassManager>.Instance.GetDegree();
        mMapManager.mMapNative.RotationMap(mMapDegree);
    }

    int waitTime;

    protected void MoveMap(TouchPhase type, Vector2 pos)
    {
        // Flips y so the origin is at the top of the map, and passes the difference from the last
        // point as the pan; moving from (100,200) to (110,230) gives MoveMap(-10,-30).
        pos.y = mMapManager.mMapHeight - pos.y;
        if (type == TouchPhase.Moved)
        {
            mTouchOnePoint -= pos;
            Debug.LogError(mTouchOnePoint);
            mMapManager.mMapNative.MoveMap(mTouchOnePoint.x, mTouchOnePoint.y);
        }
        mTouchOnePoint = pos;
    }

    private bool IsClickMap(Vector2 pos)
    {
        if (GameTools.IsClickOnUI())
        {
            return false;
        }

        if (IsClickMapCharacter(pos))
        {
            return false;
        }

        return true;
    }

    private bool IsClickMapCharacter(Vector2 pos)
    {
        if (!Camera.main)
        {
            return false;
        }

        Ray ray = Camera.main.ScreenPointToRay(pos);
        if (Physics.Raycast(ray, 10000.0f, 1 << LayerMask.NameToLayer("MapObject")))
        {
            return true;
        }
        return false;
    }

    private void OpenCompass(bool open)
    {
        if (open)
        {
            if (SingletonBehaviour<CompassManager>.Instance)
            {
                SingletonBehaviour<CompassManager>.Instance.StartCompass();
            }
        }
        else
        {
            if (SingletonBehaviour<CompassManager>.Instance)
            {
                SingletonBehaviour<CompassManager>.Instance.StopCompass();
            }
        }
    }

    public void OnRelease()
    {
        if (mCompassOpened)
        {
            OpenCompass(false);
        }
    }
}
