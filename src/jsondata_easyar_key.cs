/*
 * A serializable class with no fields, so its JSON form is an empty object.
 */
using System;

[Serializable]
public class jsondata_easyar_key
{
}
