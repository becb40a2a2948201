/*
 * Base class for pooled components: Pool_Enable and Pool_Disable are empty hooks for subclasses,
 * and Pool_Destory passes the object to the GamePoolManager singleton's Destory.
 */
using UnityEngine;

/// <summary>
/// 
/// 存储类的基类，建立一个唯一标示符来确认编辑器状态的填充
/// 
/// </summary>
namespace EasyGameTemplate
{
    public abstract class GamePoolAbstract : MonoBehaviour, GamePoolInterface
    {
        public string pool_hash;

        public virtual void Pool_Disable()
        {
            ;
        }

        public virtual void Pool_Enable()
        {
            ;
        }

        public void Pool_Destory()
        {
            SingletonTemplate<GamePoolManager>.Instance.Destory(this);
        }

    }
}
