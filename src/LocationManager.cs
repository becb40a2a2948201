/*
 * Holds the device position as a latitude/longitude pair and passes each fix to listeners.
 * LocationManager picks a platform Location implementation at init, opens GPS one frame after
 * Start and closes it on destroy. Position JSON arrives through OnLocation or OnUpdateLocation,
 * which parse it into the shared static gLocation and hand the previous and new coordinates to the
 * matching static delegate. LocationCoor adds flat distance helpers.
 */
using UnityEngine;
using System.Collections;

public struct LocationCoor
{
    public double latitude;     //纬度
    public double longitude;    //经度

    public LocationCoor(double x, double y)
    {
        latitude = x;
        longitude = y;
    }

    public LocationCoor(LocationCoor lo)
    {
        latitude = lo.latitude;
        longitude = lo.longitude;
    }

    /// <summary>
    /// Gives the straight-line distance in degrees, treating latitude and longitude as flat x/y
    /// values after casting them to float.
    /// </summary>
    public float Distance(LocationCoor lo)
    {
        Vector3 v1 = new Vector3((float)latitude, (float)longitude, 0);
        Vector3 v2 = new Vector3((float)lo.latitude, (float)lo.longitude, 0);
        return Vector3.Distance(v1, v2);
    }

    /// <summary>
    /// Scales both points to metres with fixed per-degree factors before taking the flat distance;
    /// for example, a 0.001 degree latitude difference gives about 111.3 m, and the same longitude
    /// difference gives about 96.4 m.
    /// </summary>
    public float DistanceMeters(LocationCoor lo)
    {
        float meters_lat = 111319.5f;   //纬度1度约等于111.3195千米
        float meters_long = 96405.2f;   //经度1度约等于96.4052千米
        Vector3 v1 = new Vector3((float)latitude * meters_lat, (float)longitude * meters_long, 0);
        Vector3 v2 = new Vector3((float)lo.latitude * meters_lat, (float)lo.longitude * meters_long, 0);
        return Vector3.Distance(v1, v2);
    }
}

/**
 * 移动端实际用来管理用户定位GPS经纬度的类
 * */
public class LocationManager : SingletonBehaviour<LocationManager>
{
    public static LocationCoor gLocation;
    public static System.Action<LocationCoor, LocationCoor> gLocationDelegate;
    public static System.Action<LocationCoor, LocationCoor> gUpdateLocationDelegate;
    public Location mLocation;

    protected override void DoInit()
    {
        RuntimePlatform platform = GameHelper.GetPlatform();
        if (platform == RuntimePlatform.Android)
        {
            mLocation = new Location_Android();
        }
        else if (platform == RuntimePlatform.IPhonePlayer)
        {
            mLocation = new Location_IOS();
        }
        else
        {
            mLocation = new Location_PC();
        }
        mLocation.OnInit(this.transform);
    }

    IEnumerator Start()
    {
        yield return null;
        mLocation.OpenGPS();
    }

    protected override void DoDestory()
    {
        mLocation.CloseGPS();
        mLocation.OnDestroy();
    }

    /// <summary>
    /// The first call compares against the default (0,0) gLocation. The JSON is read by the field
    /// names latitude and longitude.
    /// </summary>
    public void OnLocation(string location)
    {
        LocationCoor last = gLocation;
        gLocation = JsonUtility.FromJson<LocationCoor>(location);


        if (gLocationDelegate != null)
        {
            gLocationDelegate(last, gLocation);
        }
    }

    public void OnUpdateLocation(string location)
    {
        LocationCoor last = gLocation;
        gLocation = JsonUtility.FromJson<LocationCoor>(location);



        if (gUpdateLocationDelegate != null)
        {
            gUpdateLocationDelegate(last, gLocation);
        }
    }
}
