/*
 * Computes the map in C# with no native calls. It keeps the centre's latitude and longitude, the
 * zoom, both rotations and the centre's screen pixel. It converts between screen and location on a
 * flat local projection. Metres per pixel come from the Web Mercator ground resolution, and
 * offsets are rotated by the map degree in both directions.
 */
using System;
using UnityEngine;

public class MapNative_PC : MapNative
{
	private const double cRad = Math.PI / 180;
	/// <summary>
	/// Earth's equatorial radius in metres (WGS 84).
	/// </summary>
	private const double cEarth = 6378137;

	private double mLatitude;
	private double mLongitude;
	private float mZoom;
	private float mMapDegree;
	private float mCameraDegree;
	private float mCenterX;
	private float mCenterY;

	public override void OnInit(Transform trans, int cameraDegree, int mapRotationDegree, int zoom)
	{
		base.OnInit(trans, cameraDegree, mapRotationDegree, zoom);
		mCameraDegree = cameraDegree;
		mMapDegree = mapRotationDegree;
		mZoom = zoom;
		// Centres the map on the screen; for example, 1080×1920 puts the centre pixel at (540,
		// 960).
		SetMapSize(Screen.width, Screen.height);
	}

	public override void SetMapSize(int wight, int height)
	{
		mCenterX = wight / 2f;
		mCenterY = height / 2f;
	}

	public override float GetRotationMapCamera()
	{
		return mCameraDegree;
	}

	public override void RotationMapCamera(float degree)
	{
		mCameraDegree = degree;
	}

	public override float GetRotationMap()
	{
		return mMapDegree;
	}

	public override void RotationMap(float degree)
	{
		mMapDegree = degree;
	}

	public override void MoveToLatLng(double latitude, double longitude)
	{
		mLatitude = latitude;
		mLongitude = longitude;
	}

	public override void SetPointToMapCenter(int px, int py)
	{
		// The location under (px, py) becomes the centre and (px, py) becomes the centre pixel, so
		// that location stays under the same pixel.
		LocationCoor c = ScreenToLocation(px, py);
		MoveToLatLng(c.latitude, c.longitude);
		mCenterX = px;
		mCenterY = py;
	}

	public override void MoveMap(float xPixel, float yPixel)
	{
		// The new centre is the location at the centre pixel offset by (xPixel, −yPixel); the
		// centre pixel itself stays put.
		LocationCoor c = ScreenToLocation(mCenterX + xPixel, mCenterY - yPixel);
		MoveToLatLng(c.latitude, c.longitude);
	}

	public override void ZoomMap(float amount)
	{
		// Clamped to 3..20; for example, 19 + 5 gives 20 and 4 − 3 gives 3.
		mZoom = Math.Min(20, Math.Max(3, mZoom + amount));
	}

	public override LocationCoor FromScreenToLocation(int px, int py)
	{
		return ScreenToLocation(px, py);
	}

	public override Vector3 FromLocationToScreen(double latitude, double longitude)
	{
		double e = (longitude - mLongitude) * cRad * cEarth * Math.Cos(mLatitude * cRad) / MetresPerPixel();
		double n = (latitude - mLatitude) * cRad * cEarth / MetresPerPixel();
		double a = mMapDegree * cRad;
		// The centre location maps to (mCenterX, mCenterY), since e and n are then 0.
		return new Vector3((float)(mCenterX + e * Math.Cos(a) - n * Math.Sin(a)), (float)(mCenterY + e * Math.Sin(a) + n * Math.Cos(a)), 0);
	}

	private LocationCoor ScreenToLocation(double px, double py)
	{
		double x = px - mCenterX, y = py - mCenterY, a = mMapDegree * cRad;
		// This is the inverse of the rotation in FromLocationToScreen, so converting a point there
		// and back returns it up to rounding.
		double e = (x * Math.Cos(a) + y * Math.Sin(a)) * MetresPerPixel();
		double n = (y * Math.Cos(a) - x * Math.Sin(a)) * MetresPerPixel();
		return new LocationCoor(mLatitude + n / (cRad * cEarth), mLongitude + e / (cRad * cEarth * Math.Cos(mLatitude * cRad)));
	}

	private double MetresPerPixel()
	{
		// At latitude 0 and zoom 3 this is 156543.03 / 8 ≈ 19568 metres per pixel, and each zoom
		// step halves it.
		return 156543.03 * Math.Cos(mLatitude * cRad) / Math.Pow(2, mZoom);
	}
}
