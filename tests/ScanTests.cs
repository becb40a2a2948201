/*
 * Drives the scan mini-game and the AR tool scene end to end through Play: each test starts a
 * scene, feeds camera images, waits, taps or clicks, then checks which panels are active, what the
 * server was asked and what text Screen lists. FromLobby and TapBag hold the two shared sequences:
 * entering the game from the lobby through ScanGameParams, and tapping the bag once it has
 * appeared. Waits are in seconds of scene time, so the order and length of Do steps decide what is
 * visible at each assertion. The tests touch static state such as ScanGameParams.treasures and
 * AndroidJavaObject.Calls, and they run one at a time.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class ScanTests
{
    /// <summary>
    /// P prefixes every path inside the scan panel, and Pic is a camera command that puts the
    /// game's scan picture in view; "camera none" takes it away again.
    /// </summary>
    const string P = "mainui/scanscanscanpanel/", Pic = "camera src/StreamingAssets/game/scan1.png";
    /// <summary>
    /// JObject.Parse accepts the single quotes. Flag '1' with result '1' is the reply the tests
    /// treat as a won prize.
    /// </summary>
    const string Award = "{ '/scanner/award': { 'flag': '1', 'result': '1', 'msg': '' } }";

    // A fresh plug-in start on the lobby, then the lobby button's ScanGameParams call.
    static Play FromLobby(int[] ids, string replies = Award)
    {
        // Clearing enter_scene_info before the lobby starts means the later read in
        // EnterScanScanScanGame_WithTreasuresOnlyEntersWithMould sees only what this entry set.
        Singleton<GlobalDataManager>.Instance.enter_scene_info = null;
        var play = new Play("map", replies);
        play.Do("wait 1");
        // A bare GameObject carrying ScanGameParams acts as the lobby button. The mould is always
        // "mould1", the value the entry test expects in enter_scene_mould_id.
        var entry = new GameObject("ScanEntry").AddComponent<ScanGameParams>();
        entry.treasureIds = ids;
        entry.mould = "mould1";
        entry.EnterScanScanScanGame();
        play.Do("wait 1");
        return play;
    }

    // Waits for the bag to settle, then taps its screen point as `screen` shows it.
    static void TapBag(Play play)
    {
        // Three seconds of the picture is longer than the bag needs to appear, so Screen already
        // lists it.
        play.Do(Pic, "wait 3");
        // The regex takes the two integers after the bag's path, so "scantarget/qiandai at 512
        // 300" becomes "tap 512 300". If Screen lists no point for the bag, the test fails here.
        Match at = Regex.Match(play.Screen, "scantarget/qiandai at (\\d+) (\\d+)");
        Assert.True(at.Success);
        play.Do("tap " + at.Groups[1] + " " + at.Groups[2], "wait 2");
    }


    [Fact]
    public void Scan_FindPictureTapBagGetsAward()
    {
        using (var play = new Play("scanscanscan", Award))
        {
            play.Do("wait 1", Pic, "wait 1");
            // ScanPanel stays hidden while the picture is tracked, and one second is too short for
            // the bag to show.
            Assert.False(play.Shown(P + "ScanPanel"));
            Assert.False(play.Shown("scantarget/qiandai"));
            play.Do("wait 2.5");
            // At 3.5 s into the picture, the bag is shown and sits within 0.01 of world point (-1,
            // 0, 12).
            Assert.True(Vector3.Distance(new Vector3(-1, 0, 12), play.Find("scantarget/qiandai").transform.position) < 0.01f);
            TapBag(play);
            // Exactly one award request is made, so a single tap sends the call once.
            Assert.Equal(1, play.Asked("/scanner/award"));
            Assert.True(play.Shown(P + "AwardPanel"));
            // Screen lists text contents as Desc "…", and this line checks that the award
            // description was filled in.
            Assert.Contains("Desc \"恭喜你获得 精美礼品一份\"", play.Screen);
        }
    }

    [Fact]
    public void Scan_NetworkErrorRetriesAndNoPrizeReadsSorry()
    {
        // With the default "{}" replies there is no answer set for /scanner/award, and the test
        // expects that failure to show NoticePanel rather than AwardPanel.
        using (var play = new Play("scanscanscan"))
        {
            play.Do("wait 1");
            TapBag(play);
            Assert.True(play.Shown("mainui/NoticePanel"));
            Assert.False(play.Shown(P + "AwardPanel"));
            // SetReply affects only later requests. Clicking OK resends the award call, which
            // makes two requests, and result 10000 instead of 1 is expected to give the sorry
            // text.
            play.Server.SetReply("/scanner/award", JToken.Parse("{ 'flag': '1', 'result': '10000', 'msg': '' }"));
            play.Do("click mainui/NoticePanel/OK", "wait 1");
            Assert.Equal(2, play.Asked("/scanner/award"));
            Assert.Contains("Desc \"抱歉，差一点就中奖了！\"", play.Screen);
        }
    }

    [Fact]
    public void Scan_LosingPictureBeforeWaitTimeHidesBagAndShowsHint()
    {
        using (var play = new Play("scanscanscan", Award))
        {
            // The picture is seen for 1 s and then lost for 2 s: ScanPanel comes back and the
            // whole scantarget is inactive.
            play.Do("wait 1", Pic, "wait 1", "camera none", "wait 2");
            Assert.True(play.Shown(P + "ScanPanel"));
            Assert.False(play.Shown("scantarget"));
            // Seeing the picture again does not show the bag at once. It is still hidden 1 s later
            // and is shown by 2.5 s.
            play.Do(Pic, "wait 1");
            Assert.False(play.Shown("scantarget/qiandai"));
            play.Do("wait 1.5");
            Assert.True(play.Shown("scantarget/qiandai"));
        }
    }

    [Fact]
    public void ScanPanel_TipExitAndAwardButtonsBackToLobby()
    {
        using (var play = FromLobby(new[] { 1 }))
        {
            // With TipPanel open, seeing the picture keeps both ScanPanel and scantarget hidden.
            play.Do("click " + P + "Tip", Pic, "wait 1");
            Assert.True(play.Shown(P + "TipPanel"));
            Assert.False(play.Shown(P + "ScanPanel"));
            Assert.False(play.Shown("scantarget"));
            // Closing the tip while no picture is in view brings ScanPanel back.
            play.Do("camera none", "click " + P + "TipPanel/Close");
            Assert.False(play.Shown(P + "TipPanel"));
            Assert.True(play.Shown(P + "ScanPanel"));
            play.Do(Pic, "wait 1");
            Assert.True(play.Shown("scantarget"));
            // Exit returns to the lobby's MainView and leaves no active scan panel.
            play.Do("click " + P + "Exit", "wait 1");
            Assert.True(play.Shown("Canvas/UIparent/MainView"));
            Assert.False(play.Shown("mainui/scanscanscanpanel"));

            // The game is entered again from the lobby. msg then carries a page on the same
            // server, so closing AwardPanel can be seen to request /award.html once before the
            // lobby shows.
            var entry = new GameObject("ScanEntry").AddComponent<ScanGameParams>();
            entry.treasureIds = new[] { 1 };
            entry.EnterScanScanScanGame();
            play.Do("wait 1");
            play.Server.SetReply("/scanner/award", JToken.Parse("{ 'flag': '1', 'result': '1', 'msg': '" + play.Server.Address + "/award.html' }"));
            TapBag(play);
            play.Do("click " + P + "AwardPanel/Close", "wait 1");
            Assert.Equal(1, play.Asked("/award.html"));
            Assert.True(play.Shown("Canvas/UIparent/MainView"));
        }
    }

    [Fact]
    public void EnterScanScanScanGame_WithTreasuresOnlyEntersWithMould()
    {
        using (var play = FromLobby(new int[0]))
        {
            // An empty id list leaves the static treasures empty and the scene stays on the lobby.
            Assert.Empty(ScanGameParams.treasures);
            Assert.True(play.Shown("Canvas/UIparent/MainView"));
        }
        using (var play = FromLobby(new[] { 1, 2 }))
        {
            // Two ids replace treasures and enter scene scanscanscan with mould1, which shows that
            // entry needs at least one treasure.
            Assert.Equal(new[] { 1, 2 }, ScanGameParams.treasures);
            enter_scene_info info = Singleton<GlobalDataManager>.Instance.enter_scene_info;
            Assert.Equal("scanscanscan", info.enter_scene_name);
            Assert.Equal("mould1", info.enter_scene_mould_id);
            Assert.True(play.Shown("mainui/scanscanscanpanel"));
        }
    }

    [Fact]
    public void CqARTool_FoundPictureToPhoneAppExitSendsOperations()
    {
        // Platform "Android" routes native calls through AndroidJavaObject, and its Calls list is
        // what the asserts below search.
        using (var play = new Play("cqartool", "{ '/plugout/saveUserOperate': { 'flag': '1' } }", "Android"))
        {
            // The location is sent before the picture, so CallARData can carry longitude 104.1 and
            // latitude 30.5 as strings.
            play.Do("wait 1", "send LocationManager OnLocation {\"latitude\":30.5,\"longitude\":104.1}");
            play.Do("camera src/StreamingAssets/lobby/ar2.png", "wait 1");
            Assert.Equal("ar2", play.Find("ar2.png").GetComponent<EasyAR.ImageTargetBehaviour>().Name);
            Assert.Contains("currentActivity.CallARData({\"ar_name\":\"ar2\",\"longitude\":\"104.1\",\"latitude\":\"30.5\"})", AndroidJavaObject.Calls);
            // Only ar2 was in view, so no call may mention ar1.
            Assert.DoesNotContain(AndroidJavaObject.Calls, c => c.Contains("\"ar1\""));

            play.Do("send NativeManager MessageEvent {\"msgTable\":\"artool_system\",\"msgValue\":\"exit\"}", "wait 1");
            // The exit message saves operations exactly once, since Single fails on zero or two
            // requests. opCode must be JSON holding a digits-only time and an empty opcode_infos
            // list.
            Assert.Matches("^\\{\"time\":\"\\d+\",\"opcode_infos\":\\[\\]\\}$", play.Server.Requests.Single(r => r.Path == "/plugout/saveUserOperate").Query["opCode"]);

            play.Do("send cqartool_Manager overGame");
            // overGame ends the plug-in with QuitPlug(false).
            Assert.Contains("currentActivity.QuitPlug(false)", AndroidJavaObject.Calls);
        }
    }
}
