/*
 * Serializable response for the goods quantity query; result.num holds the quantity, read as a
 * float.
 */
using UnityEngine;

//============================>商品数量查询<============================//

[System.Serializable]
public class goods_query_json
{
    public int flag;
    public goods_json_num result;
    public string content;
    public string msg;
}

//==================>object数据类型--数据类型: double, 商品数量<====================//

[System.Serializable]
public class goods_json_num
{
    public float num;
}
