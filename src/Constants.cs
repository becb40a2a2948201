/// 布局方案
public enum Anchor
{
    /// 左顶部
    Left_Top = 0,

    /// 左中部
    Left_Center = 1,

    /// 左底部
    Left_Bottom = 2,

    /// 中顶部
    Center_Top = 3,

    /// 中中部
    Center_Center = 4,

    /// 中底部
    Center_Bottom = 5,

    /// 右顶部
    Right_Top = 6,

    /// 右中部
    Right_Center = 7,

    /// 右底部
    Right_Bottom = 8,

    /// 全吸附
    Full_Screen = 9,

    /// 顶部横条吸附
    Top_Horizontal_Full_Screen = 10,

    /// 中部横条吸附
    Center_Horizontal_Full_Screen = 11
}

/// 加密算法
public enum EncryType
{
    SimpleRSA,

    /// 非对称加解密
    RSA,

    /// 加密方式DES
    DES
}

/// <summary>
/// Values are explicit and there is no 6, so casting the int 6 gives an unnamed value.
/// </summary>
public enum GoodsEnum
{
    LiuLiang = 1,
    JiFen = 2,
    JinBi = 3,
    ShiWu = 4,
    HuaFei = 5,
    JingShi = 7
}





/// <summary>
///  枚举,各个关卡或者游戏内用来判断
/// </summary>
public enum MapView
{
    /// <summary>
    /// 主界面,游戏的主界面
    /// </summary>
    MainView = 0,

    /// <summary>
    /// 领取奖品界面(传一个进来,作为判死因字段)
    /// </summary>
    GiftView,

    /// <summary>
    /// 会话列表界面
    /// </summary>
    ActivityListView,

    /// <summary>
    /// 游戏说明界面
    /// </summary>
    GameHintView,

    /// <summary>
    /// 提取领取码界面
    /// </summary>
    GiftQRCodeView,

    /// <summary>
    /// 分享图界面
    /// </summary>
    ShareView,

    /// <summary>
    /// 提示界面界面
    /// </summary>
    TipView


}
/// 操作枚举,需要统计相关的操作
public enum OperateType
{
    /// 进入插件
    EnterPlug = 10000,

    /// 退出插件
    ExitPlug = 10001,

    /// 退出游戏
    ExitGame = 30000,

    /// 点击主题面板猫
    ClickCat = 40000,
    /// 点击商店
    ClickShop = 40001,
    /// 点击银行
    ClickBank = 40002,
    /// 点击合约
    ClickPactet = 40003
}

/// 资源加载的路径
public enum ResourceLocation
{
    /// 线上资源
    Net = 0,

    /// 编辑器资源
    Editor_Resource = 1,

    /// 本地Bundle资源 cache目录
    Local_Bundle_Cache = 2,

    /// 本地Bundle资源 StreamingAssets目录
    Local_Bundle_StreamingAssets = 3
}

/// 资源来源
public enum ResourceSource
{
    /// 插件资源
    plug = 0,

    lobby = 1,

    /// 游戏资源
    game = 2
}




/// <summary>
/// Passed to GloSceneManager.EnterScene. ScanGameParams enters with Game.
/// </summary>
public enum SceneType
{
    lobby = 0,
    Game = 1
}

/// <summary>
/// ShareWX takes 2, the value after ShareQQ = 1.
/// </summary>
public enum ShareType
{
    ShareQQ = 1,
    ShareWX
}

/// <summary>
/// UI层次
/// </summary>
public enum UILayer
{
    /// <summary>
    /// Top is 0. ScanMainLogic opens its panel on Top.
    /// </summary>
    Top = 0,
    Bottom = 1
}

/// <summary>
/// Values come from declaration order, so reordering changes any stored number.
/// </summary>
public enum UniWebViewOrientation
{
    Portrait,
    LandScape
}

public enum UniWebViewTransitionEdge
{
    None,
    Top,
    Left,
    Bottom,
    Right
}
