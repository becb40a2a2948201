/*
 * Serializable record of a time string plus a list of entries, each holding an opcode string and
 * an integer optime.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class jsondata_opcode
{
    public string time;
    public List<jsondata_opcode_info> opcode_infos = new List<jsondata_opcode_info>();
}

[Serializable]
public class jsondata_opcode_info
{
    public string opcode;
    public int optime;
}
