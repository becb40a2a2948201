/*
 * Each frame turns the object to the gyro attitude, with z and w negated and a 90° x-turn applied
 * first.
 */
using UnityEngine;

public class GyroController : MonoBehaviour
{
	private static readonly Quaternion cBase = Quaternion.Euler(90, 0, 0);

	private void Update()
	{
		Quaternion q = Input.gyro.attitude;
		transform.localRotation = cBase * new Quaternion(q.x, q.y, -q.z, -q.w);
	}
}
