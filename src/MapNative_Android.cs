/*
 * Forwards each map call through JNI to a Java map object, taken from its class's static
 * getInstance in OnInit, so OnInit must run before any other call. Rotation calls with an
 * unchanged degree are dropped before they cross to Java.
 */
using UnityEngine;

public class MapNative_Android : MapNative
{
	private AndroidJavaObject mNativeObject;
	/// <summary>
	/// NaN compares unequal to every value, so the first RotationMap call always reaches Java.
	/// </summary>
	private float mMapDegree = float.NaN;

	public override void OnInit(Transform trans, int cameraDegree, int mapRotationDegree, int zoom)
	{
		base.OnInit(trans, cameraDegree, mapRotationDegree, zoom);
		AndroidJavaClass cls = new AndroidJavaClass("com.alrano.map.MapManager");
		mNativeObject = cls.CallStatic<AndroidJavaObject>("getInstance");
		// The transform's object name goes along with the camera degree, map rotation and zoom.
		mNativeObject.Call("onInit", trans.name, cameraDegree, mapRotationDegree, zoom);
	}

	public override void OnDestroy()
	{
		mNativeObject.Call("onDestroy");
	}

	public override void SetMapSize(int wight, int height)
	{
		mNativeObject.Call("setMapSize", wight, height);
	}

	public override float GetRotationMap()
	{
		return mNativeObject.Call<float>("getRotationMap");
	}

	public override void RotationMap(float degree)
	{
		if (degree == mMapDegree)
			return;
		mMapDegree = degree;
		mNativeObject.Call("rotationMap", degree);
	}

	public override void MoveToLatLng(double latitude, double longitude)
	{
		mNativeObject.Call("moveToLatLng", latitude, longitude);
	}

	public override void SetPointToMapCenter(int px, int py)
	{
		mNativeObject.Call("setPointToMapCenter", px, py);
	}

	public override void MoveMap(float xPixel, float yPixel)
	{
		mNativeObject.Call("moveMap", xPixel, yPixel);
	}

	public override void ZoomMap(float amount)
	{
		mNativeObject.Call("zoomMap", amount);
	}

	public override Vector3 FromLocationToScreen(double latitude, double longitude)
	{
		float[] p = mNativeObject.Call<float[]>("fromLocationToScreen", latitude, longitude);
		// A null or short array from Java gives Vector3.zero; otherwise x and y are its first two
		// entries.
		return p == null || p.Length < 2 ? Vector3.zero : new Vector3(p[0], p[1], 0);
	}
}
