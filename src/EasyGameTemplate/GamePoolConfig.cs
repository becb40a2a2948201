/*
 * Defines a ScriptableObject asset that lists pool entries under a name. Each PoolObject pairs a
 * string table key with a pooled component. The struct is Serializable so that the list can be
 * edited and saved with the asset.
 */
using System.Collections.Generic;
using UnityEngine;

/** 

数据池收集器


 */

namespace EasyGameTemplate
{
    //===========================================================================================
    /// <summary>
    /// 数据池配置文件的基类
    /// </summary>
    public class GamePoolConfig : ScriptableObject
    {
        public string ConfigName;
        public List<PoolObject> PoolList;
    }

    //===========================================================================================
    /// <summary>
    /// 数据池的每一个包
    /// </summary>
    [System.Serializable]
    public struct PoolObject
    {
        public string Table;
        public GamePoolAbstract Poolobject;
        public PoolObject(string table, GamePoolAbstract poolobject)
        {
            this.Table = table;
            this.Poolobject = poolobject;
        }
    }
}
