/*
 * Serializable response for consuming goods; result.currentnum holds the remaining quantity as a
 * float.
 */
using UnityEngine;



	//============================>商品消耗<============================//

	[System.Serializable]
	public class goods_reduce_json {
	public int flag;
	public jsondata_current_num result;
	public string content;
	public string msg;
}

//==========object数据类型--数据类型: double, 商品当前剩余数量===========// 
[System.Serializable]
public class jsondata_current_num{
	public float currentnum;
}
