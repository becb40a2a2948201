/*
 * Switches the map touch controls into a navigation mode and back again. StartNavigation saves
 * MapTouch's move, zoom, rotation and compass flags and then allows only zooming; StopNavigation
 * restores the saved values.
 */
using UnityEngine;

public class MapNavigation
{
    protected MapManager mMapManager;

    /// <summary>
    /// These are saved copies of the MapTouch flags and are meaningful only between a start and the
    /// next stop.
    /// </summary>
    public bool mPreEnableMoveMap;
    public bool mPreEnableZoomMap;
    public bool mPreEnableRotationMap = true;
    public bool mPreRotationMapByCompass = true;
    public bool mNavigating = false;


    public void OnInit(MapManager manager)
    {
        mMapManager = manager;
    }

    /// <summary>
    /// Each start must pair with a StopNavigation; a second start before stopping would save the
    /// navigation-mode flags, which the stop would then restore.
    /// </summary>
    public void StartNavigation(LocationCoor start, LocationCoor end )
    {
        mPreEnableMoveMap = mMapManager.mMapTouch.mEnableMoveMap;
        mPreEnableZoomMap = mMapManager.mMapTouch.mEnableZoomMap;
        mPreEnableRotationMap = mMapManager.mMapTouch.mEnableRotationMap;
        mPreRotationMapByCompass = mMapManager.mMapTouch.mRotationMapByCompass;
        mMapManager.mMapTouch.mEnableMoveMap = false;
        mMapManager.mMapTouch.mEnableZoomMap = true;
        mMapManager.mMapTouch.mEnableRotationMap = false;
        mMapManager.mMapTouch.mRotationMapByCompass = false;
        mNavigating = true;
    }

    public void StopNavigation()
    {
        mMapManager.mMapTouch.mEnableMoveMap = mPreEnableMoveMap;
        mMapManager.mMapTouch.mEnableZoomMap = mPreEnableZoomMap;
        mMapManager.mMapTouch.mEnableRotationMap = mPreEnableRotationMap;
        mMapManager.mMapTouch.mRotationMapByCompass = mPreRotationMapByCompass;
        mNavigating = false;
    }

    public void OnUpdate(float deltaTime)
    {

    }
}
