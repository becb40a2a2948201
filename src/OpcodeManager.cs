/*
 * Collects operation codes stamped with whole-second game time. SendOperate uploads them as JSON,
 * together with the user's customID, to the user-operate endpoint.
 */
using System;
using UnityEngine;

public class OpcodeManager : SingletonBehaviour<OpcodeManager>
{
	private jsondata_opcode opcode = new jsondata_opcode();

	public void RecordOperate(string code)
	{
		opcode.opcode_infos.Add(new jsondata_opcode_info { opcode = code, optime = (int)Time.time });
	}

	public void SendOperate()
	{
		// On success, only the entries counted here are removed, so codes recorded while the
		// request is in flight wait for the next upload. On failure, nothing is removed.
		int count = opcode.opcode_infos.Count;
		opcode.time = ((int)Time.time).ToString();
		user_info user = Singleton<GlobalDataManager>.Instance.global_user_info;
		SingletonBehaviour<MessageManager>.Instance.HttpSend(MsgUrl.MSG_UserOperate,
			data => opcode.opcode_infos.RemoveRange(0, Math.Min(count, opcode.opcode_infos.Count)),
			null, EncryType.DES, user == null ? null : user.customID, JsonUtility.ToJson(opcode));
	}
}
