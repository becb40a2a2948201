/*
 * The single-argument counterpart of LocationManager: OnLocation and OnUpdateLocation parse
 * position JSON into this class's own static gLocation and pass only the new coordinates to the
 * matching static delegate.
 */
using UnityEngine;

/**
 * 用来管理用户位置GPS的类
 * */
public class MapLocationManager : SingletonBehaviour<MapLocationManager>
{
    public static LocationCoor gLocation;
    public static System.Action<LocationCoor> gLocationDelegate;
    public static System.Action<LocationCoor> gUpdateLocationDelegate;

    public void OnLocation(string location)
    {
        gLocation = JsonUtility.FromJson<LocationCoor>(location);

        if (gLocationDelegate != null)
        {
            gLocationDelegate(gLocation);
        }
    }

    public void OnUpdateLocation(string location)
    {
        gLocation = JsonUtility.FromJson<LocationCoor>(location);

        if (gUpdateLocationDelegate != null)
        {
            gUpdateLocationDelegate(gLocation);
        }
    }
}
