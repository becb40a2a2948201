/*
 * Sets up the map view. MapVector narrows double coordinates to Unity vectors. MapManager records
 * the screen size, finds the camera tagged MapRoleCamera, adds MapRender and MapTouch to its
 * object, picks a platform MapNative and initializes all three. Each frame it updates touch input
 * before the native map, and LocationToWorldPosition projects a coordinate through the native map
 * to the screen and then raycasts onto the map plane.
 */
using UnityEngine;

public struct MapVector
{
    public double x;
    public double y;

    public MapVector(double x,double y)
    {
        this.x = x;
        this.y = y;
    } 

    public Vector2 ToVector2()
    {
        return new Vector2((float)x, (float)y);
    }

    public Vector3 ToVector3()
    {
        return new Vector3((float)x, (float)y, 0);
    }
}

public class MapManager : SingletonBehaviour<MapManager>
{
    [HideInInspector]
    public int mMapWidth;
    [HideInInspector]
    public int mMapHeight;
    [HideInInspector]
    public Camera mRoleCamera;

    [HideInInspector]
    public MapNative mMapNative;
    [HideInInspector]
    public MapRender mMapRender;
    [HideInInspector]
    public MapTouch mMapTouch;

    protected override void DoInit()
    {
        mMapWidth   = Screen.width;
        mMapHeight  = Screen.height;
    }

    void Start()
    {
        mRoleCamera = GameObject.FindGameObjectWithTag("MapRoleCamera").GetComponent<Camera>();

        mMapRender = this.gameObject.AddComponent<MapRender>();
        mMapTouch = this.gameObject.AddComponent<MapTouch>();

        // The native map must exist before MapRender.OnInit runs, because its resize calls
        // SetMapSize on it.
        InitMapNative();

        // Going by the parameter names of MapNative.OnInit, these pass a camera degree of 60, a
        // map rotation of 0 and a zoom of 18.
        mMapNative.OnInit(this.transform,60,0, 18);
        mMapRender.OnInit(this);
        mMapTouch.OnInit(this);
    }

    protected override void DoDestory()
    {
        mMapNative.OnDestroy();
        mMapTouch.OnRelease();
    }

    void InitMapNative()
    {
        RuntimePlatform platform = GameHelper.GetPlatform();
        if (platform == RuntimePlatform.Android)
        {
            mMapNative = new MapNative_Android();
        }
        else if (platform == RuntimePlatform.IPhonePlayer)
        {
            mMapNative = new MapNative_IOS();
        }
        else
        {
            mMapNative = new MapNative_PC();
        }
    }

    void Update()
    {
        mMapTouch.OnUpdate(Time.deltaTime);
        mMapNative.OnUpdate(Time.deltaTime);
    }


    public bool LocationToWorldPosition(double latitude, double longitude, out Vector3 world)
    {
        Vector3 screen = mMapNative.FromLocationToScreen(latitude, longitude);
        Ray ray = mRoleCamera.ScreenPointToRay(screen);
        RaycastHit hit;

        // Only colliders on the MapPlane layer within 10000 units count; a miss yields false and a
        // zero vector.
        if (Physics.Raycast(ray, out hit, 10000, 1 << LayerMask.NameToLayer("MapPlane")))
        {
            world = hit.point;
            return true;
        }

        world = Vector3.zero;
        return false;
    }
}
