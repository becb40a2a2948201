/*
 * Serializable pair of strings, preData and lastData.
 */
using System;
using UnityEngine;

[Serializable]
public class jsondata_server_data
{
    public string preData;
    public string lastData;
}
