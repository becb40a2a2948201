/*
 * Serializable reply shape holding an integer flag and a message string.
 */
using System;
using UnityEngine;

[Serializable]
public class jsondata_entergame
{
    public int flag;
    public string msg;
}
