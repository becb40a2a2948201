/*
 * Scene entry record whose Clone makes a shallow memberwise copy.
 */
using System;
[Serializable]
public class enter_scene_info : ICloneable
{
    public string enter_scene_name;
    public string enter_scene_mould_id;
    public int return_type;


    public object Clone()
    {
        return MemberwiseClone();
    }
}
