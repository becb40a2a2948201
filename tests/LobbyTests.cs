/*
 * xUnit tests for the lobby scene map: the gift list and its QR codes, the Scan entry, store lists
 * by city region, the game hint's Join, sharing, quitting and view animations. Each test builds a
 * Play from the map scene with the canned Replies and drives it with click, wait, send, key and
 * tilt commands. It then checks Text contents under Canvas/UIparent, the requests the test server
 * recorded (path and query) and the calls recorded on AndroidJavaObject. Replies are changed
 * mid-test with Server.SetReply to reach the empty, failing and far-store branches.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LobbyTests
{
    const string V = "Canvas/UIparent/";
    /// <summary>
    /// Two store records that differ in distance and store number. With Near ('120.5') the Scan
    /// entry opens the game hint; with Far ('860') it shows the nearest store's name and distance
    /// instead.
    /// </summary>
    const string Near = "{'address':'春熙路1号','distance':'120.5','phone':'','store_num':'S001','store_name':'春熙路营业厅','store_loc':'104.08,30.65'}";
    const string Far = "{'address':'红星路2号','distance':'860','phone':'','store_num':'S002','store_name':'红星路营业厅','store_loc':'104.08,30.66'}";
    /// <summary>
    /// Default replies: three pockets (a FLOW code, an enabled CUP code and a disabled CUP code), a
    /// putThrough success message, a count of 1 for both getTime paths, both stores for location, a
    /// share success and an HTML page for /map.html.
    /// </summary>
    const string Replies = "{'/pocket/allPocket':{'flag':'1','result':["
        + "{'code':'FLOW-0001','enable':'1','last_time':'2017-06-30','prize_id':'1','customer_id':''},"
        + "{'code':'CUP-0042','enable':'1','last_time':'2017-06-30','prize_id':'2','customer_id':''},"
        + "{'code':'CUP-0007','enable':'0','last_time':'2017-05-31','prize_id':'2','customer_id':''}]},"
        + "'/pocket/putThrough':{'flag':'1','msg':'领取成功'},'/scanner/getTime':{'flag':'1','result':'1'},"
        + "'/scanner/location':{'flag':'1','result':[" + Near + "," + Far + "]},'/redPocket/getTime':{'flag':'1','result':'1'},"
        + "'/redPocket/share':{'flag':'1'},'/map.html':'<html></html>'}";

    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test and resets static
    /// state an earlier test may have left: the map tip flag and the pending scene request.
    /// </summary>
    public LobbyTests() { map_GlobaMessage.instance.isMaptip = false; Singleton<GlobalDataManager>.Instance.enter_scene_info = null; }

    static Play Lobby(string platform = null)
    {
        var play = new Play("map", Replies, platform);
        play.Do("wait 1");
        return play;
    }

    static string T(Play play, string path) { return play.Find(V + path).GetComponent<Text>().text; }
    static GameServer.Request Last(Play play) { return play.Server.Requests.Last(); }
    static JToken J(string json) { return JToken.Parse(json); }

    [Fact]
    public void LobbyStartsWithMainViewAndFirstStartTip()
    {
        // Play with no replies and no platform; only the start-up views are checked.
        using (var play = new Play("map"))
        {
            play.Do("wait 1");
            Assert.True(play.Shown("NativeManager"));
            Assert.True(play.Shown("Canvas/UIparent/MainView/Gift"));
            Assert.True(play.Shown("Canvas/UIparent/MainView/Scan"));
            Assert.True(play.Shown("Canvas/UIparent/MainView/Exit"));
            Assert.True(play.Shown("Canvas/UIparent/MainTipView"));
        }
    }

    [Fact]
    public void GiftListShowsOneBannerPerPocket()
    {
        using (var play = Lobby())
        {
            play.Do("click " + V + "MainView/Gift", "wait 1");
            Assert.Equal("/pocket/allPocket", Last(play).Path);
            // The List's children, in order: one banner per pocket, following the reply's order.
            Transform[] banners = play.Find(V + "GiftView/Panel/List").transform.Cast<Transform>().ToArray();
            Assert.Equal(3, banners.Length);
            Assert.Equal("1G流量 兑换券", banners[0].Find("giftBorder/Text").GetComponent<Text>().text);
            // The third banner shows its pocket's last_time after a prefix.
            Assert.Equal("有效日期: 2017-05-31", banners[2].Find("LastTime").GetComponent<Text>().text);
            // Map buttons show only for the two CUP pockets, and the mask shows only for the
            // pocket with enable '0'.
            Assert.Equal(new[] { false, true, true }, banners.Select(b => b.Find("BtnGroup/mapButton").gameObject.activeSelf));
            Assert.Equal(new[] { false, false, true }, banners.Select(b => b.Find("mask").gameObject.activeSelf));
            Assert.False(play.Shown(V + "GiftView/Panel/NonGift"));
        }
    }

    [Fact]
    public void GiftListEmptyShowsNoGiftAndNetworkErrorShowsTip()
    {
        using (var play = Lobby())
        {
            play.Server.SetReply("/pocket/allPocket", J("{'flag':'1','result':[]}"));
            play.Do("click " + V + "MainView/Gift", "wait 1");
            Assert.True(play.Shown(V + "GiftView/Panel/NonGift"));
            // A null reply makes the next allPocket request fail, so reopening the gift view shows
            // the network error tip.
            play.Server.SetReply("/pocket/allPocket", null);
            play.Do("click " + V + "GiftView/Panel/Close", "wait 1", "click " + V + "MainView/Gift", "wait 1");
            Assert.Contains("网络错误", T(play, "TipView/Tip"));
        }
    }

    [Fact]
    public void GiftClaimSendsPutThroughAndRefreshesList()
    {
        using (var play = Lobby())
        {
            // Clicking the first banner, the FLOW pocket with prize_id 1, opens a claim tip whose
            // right button is the claim action.
            play.Do("click " + V + "MainView/Gift", "wait 1", "click " + V + "GiftView/Panel/List/giftBanner(Clone)", "wait 1");
            Assert.Equal("领取后1G流量将充入您的手机号", T(play, "TipView/Tip"));
            Assert.Equal("领取", T(play, "TipView/Right/Text"));
            play.Do("click " + V + "TipView/Right", "wait 1");
            // The claim sends putThrough with the pocket's prize_id as prizeId, and the reply's
            // msg becomes the tip text. The next Right click reloads the gift list.
            Assert.Equal("/pocket/putThrough", Last(play).Path);
            Assert.Equal("1", Last(play).Query["prizeId"]);
            Assert.Equal("领取成功", T(play, "TipView/Tip"));
            play.Do("click " + V + "TipView/Right", "wait 1");
            Assert.Equal("/pocket/allPocket", Last(play).Path);
        }
    }

    [Fact]
    public void GiftQRCodeDecodesToPocketCode()
    {
        using (var play = Lobby())
        {
            // Only one enabled CUP pocket, so the first banner is that code and clicking it opens
            // the QR code view rather than the claim tip.
            play.Server.SetReply("/pocket/allPocket", J("{'flag':'1','result':[{'code':'CUP-0042','enable':'1','last_time':'','prize_id':'2','customer_id':''}]}"));
            play.Do("click " + V + "MainView/Gift", "wait 1", "click " + V + "GiftView/Panel/List/giftBanner(Clone)", "wait 1");
            var tex = (Texture2D)play.Find(V + "GiftQRCodeView/Panel/QRCode").GetComponent<RawImage>().texture;
            int w = tex.width, h = tex.height;
            var gray = new byte[w * h];
            // Texture2D rows count from the bottom, so texture row h - 1 - y becomes row y of the
            // top-down gray buffer. Each red value from 0 to 1 is scaled to a byte: 1.0 gives 255
            // and 0 gives 0.
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                    gray[y * w + x] = (byte)(tex.GetPixel(x, h - 1 - y).r * 255);
            // Gray8 reads one byte per pixel, and HybridBinarizer turns the image black and white
            // before the QR reader decodes the code text.
            var source = new ZXing.RGBLuminanceSource(gray, w, h, ZXing.RGBLuminanceSource.BitmapFormat.Gray8);
            var result = new ZXing.QrCode.QRCodeReader().decode(new ZXing.BinaryBitmap(new ZXing.Common.HybridBinarizer(source)));
            Assert.Equal("CUP-0042", result.Text);
        }
    }

    [Fact]
    public void ScanEntryNearStoreOpensScanHint()
    {
        using (var play = Lobby())
        {
            play.Do("click " + V + "MainView/Scan", "wait 1");
            // Scan sends exactly two requests, getTime first and location second.
            Assert.Equal(new[] { "/scanner/getTime", "/scanner/location" }, play.Server.Requests.Select(r => r.Path));
            // The location request sends these long and lat strings exactly as written.
            Assert.Equal("104.0672153234", Last(play).Query["long"]);
            Assert.Equal("30.5456120001", Last(play).Query["lat"]);
            Assert.Equal("扫一扫", T(play, "GameHintView/Panel/Title"));
            Assert.Equal("立即参与", T(play, "GameHintView/Panel/Join/Text"));
        }
    }

    [Fact]
    public void ScanEntryFarOrNoStoreShowsTipsAndOtherFlagShowsMsg()
    {
        using (var play = Lobby())
        {
            // With only the far store, Scan shows its name and distance in the tip; Right then
            // opens /map.html for that store's store_num.
            play.Server.SetReply("/scanner/location", J("{'flag':'1','result':[" + Far + "]}"));
            play.Do("click " + V + "MainView/Scan", "wait 1");
            Assert.Contains("最近活动点: 红星路营业厅 \n 距离约: 860 米", T(play, "TipView/Tip"));
            play.Do("click " + V + "TipView/Right", "wait 1");
            Assert.Equal("/map.html", Last(play).Path);
            Assert.Equal("S002", Last(play).Query["storeId"]);
            // An empty store list gives the no-store tip.
            play.Server.SetReply("/scanner/location", J("{'flag':'1','result':[]}"));
            play.Do("click " + V + "MainView/Scan", "wait 1");
            Assert.Equal("当前位置没有发现活动地点", T(play, "TipView/Tip"));
            // A getTime flag other than 1 shows the reply's msg as the tip, with the close button
            // shown.
            play.Server.SetReply("/scanner/getTime", J("{'flag':'0','msg':'今日次数已用完'}"));
            play.Do("click " + V + "MainView/Scan", "wait 1");
            Assert.Equal("今日次数已用完", T(play, "TipView/Tip"));
            Assert.True(play.Shown(V + "TipView/Close"));
        }
    }

    [Fact]
    public void StoresByRegionListsStoresUnderRegionHint()
    {
        using (var play = Lobby())
        {
            // Clicking a region on the map requests stores with that region's name and hides
            // MainView.
            play.Do("click " + V + "MainView/Map/Jinjiang", "wait 1");
            Assert.Equal("锦江区", Last(play).Query["region"]);
            Assert.False(play.Shown(V + "MainView"));
            Assert.Equal("锦江区", T(play, "ActivityListView/Title"));
            // The game hint opens over the list, with the region in its info text.
            Assert.StartsWith("锦江区的活动门店", T(play, "GameHintView/Panel/Info"));
            Transform[] banners = play.Find(V + "ActivityListView/List").transform.Cast<Transform>().ToArray();
            // Store banners keep the reply's order, with the store name in the title and the
            // address as StoreInfo.
            Assert.Equal(new[] { "春熙路营业厅", "红星路营业厅" }, banners.Select(b => b.Find("TextPanel/Text").GetComponent<Text>().text));
            Assert.Equal("红星路2号", banners[1].Find("StoreInfo").GetComponent<Text>().text);
            Assert.False(play.Shown(V + "ActivityListView/NoActivity"));
            // An empty result for another region shows NoActivity.
            play.Server.SetReply("/scanner/location", J("{'flag':'1','result':[]}"));
            play.Do("click " + V + "ActivityListView/Close", "wait 1", "click " + V + "MainView/Map/Wuhou", "wait 1");
            Assert.True(play.Shown(V + "ActivityListView/NoActivity"));
        }
    }

    static void OpenRegion(Play play)
    {
        // Opens a region, then dismisses its game hint with Join; the Join test checks that this
        // Join only closes the hint.
        play.Do("click " + V + "MainView/Map/Jinjiang", "wait 1", "click " + V + "GameHintView/Panel/Join", "wait 1");
    }

    // From an open region's store list: back to the main view, then Scan and the game hint's Join.
    static void EnterScanGame(Play play)
    {
        play.Do("click " + V + "ActivityListView/Close", "wait 1", "click " + V + "MainView/Scan", "wait 1", "click " + V + "GameHintView/Panel/Join", "wait 1");
    }

    [Fact]
    public void StoreBannerNearWithCountOpensRedPocketHint()
    {
        using (var play = Lobby())
        {
            OpenRegion(play);
            play.Do("click " + V + "ActivityListView/List/activityBanner(Clone)", "wait 1");
            // Skip(1) drops the region's listing request. The banner click then sends a location
            // request with the store's store_num, followed by a red pocket getTime.
            var requests = play.Server.Requests.Skip(1).ToArray();
            Assert.Equal(new[] { "/scanner/location", "/redPocket/getTime" }, requests.Select(r => r.Path));
            Assert.Equal("S001", requests[0].Query["storeId"]);
            Assert.Equal("抓红包", T(play, "GameHintView/Panel/Title"));
        }
    }

    [Fact]
    public void StoreBannerWithoutCountOrFarShowsTips()
    {
        using (var play = Lobby())
        {
            OpenRegion(play);
            // A getTime flag of 0 gives the tip saying the day's turns are used up.
            play.Server.SetReply("/redPocket/getTime", J("{'flag':'0'}"));
            play.Do("click " + V + "ActivityListView/List/activityBanner(Clone)", "wait 1");
            Assert.Equal("您今日的活动参与次数已用完，请明日再来！", T(play, "TipView/Tip"));
            // With only the far store, the same banner gives the too-far tip, and its Right opens
            // /map.html for S002.
            play.Server.SetReply("/scanner/location", J("{'flag':'1','result':[" + Far + "]}"));
            play.Do("click " + V + "ActivityListView/List/activityBanner(Clone)", "wait 1");
            Assert.Equal("当前位置距离活动点太远，请前往活动点附近参与", T(play, "TipView/Tip"));
            play.Do("click " + V + "TipView/Right", "wait 1");
            Assert.Equal("/map.html", Last(play).Path);
            Assert.Equal("S002", Last(play).Query["storeId"]);
            play.Server.SetReply("/scanner/location", J("{'flag':'1','result':[]}"));
            play.Do("click " + V + "ActivityListView/List/activityBanner(Clone)", "wait 1");
            Assert.Equal("当前位置没有发现活动地点", T(play, "TipView/Tip"));
        }
    }

    [Fact]
    public void GameHintJoinEntersSceneOrOnlyCloses()
    {
        using (var play = Lobby())
        {
            OpenRegion(play);
            // After OpenRegion, the region hint's Join has closed the hint without entering a
            // scene.
            Assert.False(play.Shown(V + "GameHintView"));
            // The scan hint's Join, by contrast, loads the scanscanscan scene and records a scene
            // request with mould1 and return_type 1; GameManager is not shown there.
            EnterScanGame(play);
            Assert.Equal("scanscanscan", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Assert.False(play.Shown("GameManager"));
            enter_scene_info info = Singleton<GlobalDataManager>.Instance.enter_scene_info;
            Assert.Equal(new object[] { "scanscanscan", "mould1", 1 }, new object[] { info.enter_scene_name, info.enter_scene_mould_id, info.return_type });
        }
    }

    [Fact]
    public void ShareCallsPhoneAppAndReportsResult()
    {
        using (var play = Lobby("Android"))
        {
            // A getTime result of 0 turns the banner's tip into a share offer.
            play.Server.SetReply("/redPocket/getTime", J("{'flag':'1','result':'0'}"));
            // The customID c1 sent here is later sent as customerId with the share report.
            play.Do("send NativeManager CallBack_NativeInfo {\"customID\":\"c1\"}");
            OpenRegion(play);
            play.Do("click " + V + "ActivityListView/List/activityBanner(Clone)", "wait 1");
            Assert.Equal("分享", T(play, "TipView/Right/Text"));
            // QQ closes ShareView and calls the Android ShareSdk with a title, text, link and 1.
            play.Do("click " + V + "TipView/Right", "wait 1", "click " + V + "ShareView/Panel/QQ", "wait 1");
            Assert.False(play.Shown(V + "ShareView"));
            Assert.Contains("currentActivity.ShareSdk(抓红包赢礼品, 到活动门店抓红包，分享后可多玩一次, https://example.com/share, 1)", AndroidJavaObject.Calls);
            // A trip into the scan game and back out through its Exit comes before the second
            // share.
            EnterScanGame(play);
            play.Do("click mainui/scanscanscanpanel/Exit", "wait 1");
            OpenRegion(play);
            play.Do("click " + V + "ActivityListView/List/activityBanner(Clone)", "wait 1", "click " + V + "TipView/Right", "wait 1", "click " + V + "ShareView/Panel/QQ", "wait 1");
            // A share result of 1 reports once to /redPocket/share and shows the success tip. A
            // result of 0 shows the failure tip and sends nothing, so the count stays at 1.
            play.Do("send NativeManager MessageEvent {\"msgTable\":\"share\",\"msgValue\":\"1\"}", "wait 1");
            Assert.Equal(1, play.Asked("/redPocket/share"));
            Assert.Equal("/redPocket/share", Last(play).Path);
            Assert.Equal("c1", Last(play).Query["customerId"]);
            Assert.Equal("分享成功!", T(play, "TipView/Tip"));
            play.Do("send NativeManager MessageEvent {\"msgTable\":\"share\",\"msgValue\":\"0\"}", "wait 1");
            Assert.Equal("分享失败!", T(play, "TipView/Tip"));
            Assert.Equal(1, play.Asked("/redPocket/share"));
        }
    }

    [Fact]
    public void ExitButtonOrEscapeOnceQuitsPlugIn()
    {
        using (var play = Lobby())
        {
            // Without a platform, the Exit button sets Application.hasQuit.
            play.Do("click " + V + "MainView/Exit");
            Assert.True(Application.hasQuit);
        }
        using (var play = Lobby("Android"))
        {
            // On Android, two Escape presses still call QuitPlug(false) exactly once;
            // Assert.Single fails on zero or on two matching calls.
            play.Do("key Escape", "key Escape");
            Assert.Single(AndroidJavaObject.Calls, "currentActivity.QuitPlug(false)");
        }
    }

    [Fact]
    public void ViewsCloseThroughAnimationAndMapFollowsTilt()
    {
        using (var play = Lobby())
        {
            // wait 0.2 stops midway through the close animation: the panel is scaled below 1 and
            // the view is still shown. After another 0.2 the view is hidden.
            play.Do("click " + V + "MainView/Gift", "wait 1", "click " + V + "GiftView/Panel/Close", "wait 0.2");
            Assert.True(play.Find(V + "GiftView/Panel").transform.localScale.x < 1);
            Assert.True(play.Shown(V + "GiftView"));
            play.Do("wait 0.2");
            Assert.False(play.Shown(V + "GiftView"));
            // The activity list's Close brings MainView back.
            play.Do("click " + V + "MainView/Map/Jinjiang", "wait 1", "click " + V + "ActivityListView/Close", "wait 1");
            Assert.True(play.Shown(V + "MainView"));
            Assert.False(play.Shown(V + "ActivityListView"));
            // A tilt of (0.5, -0.5, 0) moves the map to (35, -35) after rounding.
            play.Do("tilt 0.5 -0.5 0", "wait 1");
            Vector2 p = ((RectTransform)play.Find(V + "MainView/Map").transform).anchoredPosition;
            Assert.Equal(new[] { 35f, -35f }, new[] { (float)System.Math.Round(p.x), (float)System.Math.Round(p.y) });
        }
    }
}
