/*
 * Plain data holder for one treasure-chest configuration entry: every field is public and nothing
 * has behaviour. Drop item ids are a string array, and maxAwardTime is the only int.
 */
using UnityEngine;

public class Data_MapTreasure
{
    public string data_maptreasure_id;//宝箱id
    public string data_maptreasure_name;//宝箱名称
    public string data_maptreasure_perfab;//宝箱预制体
    public string data_maptreasure_type;//宝箱类型
    public string data_maptreasure_bluestate;//宝箱蓝图内容
    public string data_maptreasure_scanstate;//扫描状态内容
    public string[] data_maptreasure_gooodsId;//掉落物品类型
    public string data_maptreasure_scale;//模型放置缩放比
    public string data_maptreasure_hint01;
    public string data_maptreasure_hint02;
    public string arTarget;
    public int maxAwardTime;
}
