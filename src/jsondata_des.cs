/*
 * Serializable holder pairing an integer secId with a string secKey.
 */
using System;
using UnityEngine;

[Serializable]
public class jsondata_des
{
    public int secId;
    public string secKey;
}
