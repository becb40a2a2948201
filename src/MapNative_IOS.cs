/*
 * Forwards each map call to native functions linked into the iOS app, matching MapNative_Android
 * call for call. OnInit first runs the base setup, then sends the object name as receiver.
 * RotationMap drops a repeat of the last degree sent.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class MapNative_IOS : MapNative
{
	/// <summary>
	/// "__Internal" binds these externs to symbols linked statically into the player binary, so
	/// they resolve only in an iOS build.
	/// </summary>
	[DllImport("__Internal")]
	private static extern void IOS_Map_OnInit(string receiver, int cameraDegree, int mapRotationDegree, int zoom);
	[DllImport("__Internal")]
	private static extern void IOS_Map_OnDestroy();
	[DllImport("__Internal")]
	private static extern void IOS_Map_SetMapSize(int width, int height);
	[DllImport("__Internal")]
	private static extern float IOS_Map_GetRotationMap();
	[DllImport("__Internal")]
	private static extern void IOS_Map_RotationMap(float degree);
	[DllImport("__Internal")]
	private static extern void IOS_Map_MoveToLatLng(double latitude, double longitude);
	[DllImport("__Internal")]
	private static extern void IOS_Map_SetPointToMapCenter(int px, int py);
	[DllImport("__Internal")]
	private static extern void IOS_Map_MoveMap(float xPixel, float yPixel);
	[DllImport("__Internal")]
	private static extern void IOS_Map_ZoomMap(float amount);
	/// <summary>
	/// The native side returns the screen point through two out floats instead of an array.
	/// </summary>
	[DllImport("__Internal")]
	private static extern void IOS_Map_FromLocationToScreen(double latitude, double longitude, out float x, out float y);

	/// <summary>
	/// Starts as NaN so the first RotationMap call always passes the equality check.
	/// </summary>
	private float mMapDegree = float.NaN;

	public override void OnInit(Transform trans, int cameraDegree, int mapRotationDegree, int zoom)
	{
		base.OnInit(trans, cameraDegree, mapRotationDegree, zoom);
		IOS_Map_OnInit(trans.name, cameraDegree, mapRotationDegree, zoom);
	}

	public override void OnDestroy()
	{
		IOS_Map_OnDestroy();
	}

	public override void SetMapSize(int wight, int height)
	{
		IOS_Map_SetMapSize(wight, height);
	}

	public override float GetRotationMap()
	{
		return IOS_Map_GetRotationMap();
	}

	public override void RotationMap(float degree)
	{
		// A degree equal to the last one sent returns early, skipping a repeat native call.
		if (degree == mMapDegree)
			return;
		mMapDegree = degree;
		IOS_Map_RotationMap(degree);
	}

	public override void MoveToLatLng(double latitude, double longitude)
	{
		IOS_Map_MoveToLatLng(latitude, longitude);
	}

	public override void SetPointToMapCenter(int px, int py)
	{
		IOS_Map_SetPointToMapCenter(px, py);
	}

	public override void MoveMap(float xPixel, float yPixel)
	{
		IOS_Map_MoveMap(xPixel, yPixel);
	}

	public override void ZoomMap(float amount)
	{
		IOS_Map_ZoomMap(amount);
	}

	public override Vector3 FromLocationToScreen(double latitude, double longitude)
	{
		float x, y;
		IOS_Map_FromLocationToScreen(latitude, longitude, out x, out y);
		// z is always 0; only x and y come from native code.
		return new Vector3(x, y, 0);
	}
}
