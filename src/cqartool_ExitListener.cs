/************************
 * cqartool_ExitListener
 * 描述：基础模块，Native层系统推送关闭方法绑定，以及网页端AR互动的相关方法。
 */
using UnityEngine;

public class cqartool_ExitListener :MonoBehaviour  {

    /// <summary>
    /// Registers SystemListener with NativeManager under the artool_system key; cqartool_Manager
    /// adds this component in its own Start.
    /// </summary>
    void Start()
    {
        SingletonBehaviour<NativeManager>.Instance.addAction("artool_system", this.SystemListener);
    }

    /// <summary>
    /// Native回调，退出事件
    /// </summary>
    /// <param name="msg"></param>
    void SystemListener(string msg)
    {
        // Only the exact message exit triggers SendOperate; any other message is ignored.
        if (msg == "exit")
        {
            SingletonBehaviour<OpcodeManager>.Instance.SendOperate();
        }
    }

}
