/*
 * Serializable user data that adds a customID string to NativeInfo. OpcodeManager sends this ID
 * with its uploads.
 */
using System;

[Serializable]
public class user_info : NativeInfo
{
	public string customID;
}
