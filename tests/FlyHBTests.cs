/*
 * xUnit tests for the two envelope-catching game scenes, flyhb and flyhb2, each run through a Play
 * object that starts from the lobby scene with canned server replies keyed by request path. Enter
 * starts the lobby and moves into the game. Catch aims the simulated gyro at a named envelope, and
 * Reply swaps a canned reply mid-test. The tests drive clicks and waits as text commands, then
 * check which objects are shown, how often each path was requested, the query values sent, the
 * screen text and the calls recorded on AndroidJavaObject. Tests that start with no reply for a
 * path expect the error notice, then set the reply and retry.
 */
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class FlyHBTests
{
    /// <summary>
    /// Two envelopes: type 1 with envelopID e1, id 7 and countDown 0, and type 2 with e2, id 8 and
    /// countDown 60. The flyhb2 tests expect only flyhb0 to be built from this list, and they
    /// expect the report to carry e1 and 7 as eId and pid.
    /// </summary>
    const string Find = "'/util/findEnvelopMsg': { 'flag': '1', 'result': [ { 'type': '1', 'envelopID': 'e1', 'id': '7', 'countDown': 0 }, { 'type': '2', 'envelopID': 'e2', 'id': '8', 'countDown': 60 } ] }, '/util/reportEnvelopeMsg': { 'flag': '1' }";

    // A fresh plug-in start on the lobby, then the game entered through GloSceneManager as map_GameHintView does.
    static Play Enter(string scene, string replies, string platform = null)
    {
        // The GlobalDataManager singleton outlives a test, so any scene request left by an earlier
        // test is cleared before the new Play starts.
        Singleton<GlobalDataManager>.Instance.enter_scene_info = null;
        // The replies are wrapped in braces to make one JSON object; an empty string gives {}, so
        // no path has a canned reply.
        var play = new Play("map", "{" + replies + "}", platform);
        // Only when a platform is given does the native side report customID c1, which the Android
        // test later finds as customerId in a request.
        if (platform != null) play.Do("send NativeManager CallBack_NativeInfo {\"customID\":\"c1\"}");
        // return_type 1 is the same value the lobby tests see when the scan hint's Join enters a
        // game.
        SingletonBehaviour<GloSceneManager>.Instance.EnterScene(new enter_scene_info { enter_scene_name = scene, return_type = 1 }, SceneType.Game);
        play.Do("wait 1");
        return play;
    }

    // Turns the device until Camera.main (GyroController: Euler(90,0,0) * (x, y, -z, -w)) faces the envelope, and keeps it there.
    static void Catch(Play play, string envelope)
    {
        // Direction from the camera to the envelope in world space; LookRotation of it is the
        // camera rotation that faces the envelope.
        Vector3 dir = play.Find(envelope).transform.position - Camera.main.transform.position;
        // Undoing the fixed Euler(90,0,0) on the left leaves the quaternion p that the controller
        // must build from the gyro as (x, y, -z, -w).
        Quaternion p = Quaternion.Inverse(Quaternion.Euler(90, 0, 0)) * Quaternion.LookRotation(dir);
        // The attitude sent is therefore (p.x, p.y, -p.z, -p.w): negating z and w again gives p,
        // and Euler(90,0,0) * p gives LookRotation(dir). InvariantCulture writes the numbers with
        // a dot on any locale.
        play.Do(string.Format(CultureInfo.InvariantCulture, "gyro {0} {1} {2} {3}", p.x, p.y, -p.z, -p.w), "wait 9");
    }

    static void Reply(Play play, string path, string json) { play.Server.SetReply(path, JToken.Parse(json)); }
    /// <summary>
    /// s.clip &amp;&amp; uses Unity's Object-to-bool conversion, so a source with no clip is
    /// skipped before its name is read.
    /// </summary>
    static bool SoundPlayed() { return SingletonBehaviour<SoundManager>.Instance.mSounds.Any(s => s.clip && s.clip.name == "hongbao-open"); }

    [Fact]
    public void FlyHB_LockCatchOpenAwardAndBackToLobby()
    {
        // Here openRedPocket returns the string 10001, which must end on the Award view; in the
        // next test, 10000 ends on Miss.
        using (var play = Enter("flyhb", "'/redPocket/openRedPocket': { 'flag': '1', 'result': '10001', 'msg': '' }"))
        {
            GameObject envelope = play.Find("flyhb1");
            // Horizontal distance from the world origin, ignoring height: an envelope at x 12, z 9
            // gives 15, just inside the range.
            float d = new Vector2(envelope.transform.position.x, envelope.transform.position.z).magnitude;
            Assert.InRange(d, 15f, 18f);
            Assert.True(play.Shown("Canvas/tipui1"));
            Vector2 arrow = ((RectTransform)play.Find("Canvas/tipui1").transform).anchoredPosition;
            // The tip arrow sits on a screen edge: either |x| is within 1 of 490 or |y| is within
            // 1 of 910. For example, (-490.4, 120) passes through the first check.
            Assert.True(Mathf.Abs(Mathf.Abs(arrow.x) - 490) < 1 || Mathf.Abs(Mathf.Abs(arrow.y) - 910) < 1);
            Assert.False(play.Shown("Canvas/Open"));
            Catch(play, "flyhb1");
            Assert.False(play.Shown("Canvas/tipui1"));
            Assert.False(play.Shown("Canvas/Lock"));
            // After the catch, the envelope is parented to the camera, so it moves with any later
            // turn.
            Assert.Equal(Camera.main.transform, envelope.transform.parent);
            Assert.True(play.Shown("Canvas/Open"));
            play.Do("click Canvas/Open", "wait 3.5");
            Assert.True(SoundPlayed());
            Assert.Equal(1, play.Asked("/redPocket/openRedPocket"));
            Assert.True(play.Shown("Canvas/AwardView/Award"));
            Assert.Contains("\"10元代金券\"", play.Screen);
            Assert.False(play.Shown("Canvas/AwardView/Miss"));
            play.Do("click Canvas/AwardView/Close", "wait 1");
            Assert.True(play.Shown("Canvas/UIparent/MainView"));
        }
    }

    [Fact]
    public void FlyHB_NetworkErrorRetriesThenNoPrizeShowsMiss()
    {
        // With no replies at all, the first open request fails and the notice panel opens. After
        // the reply is set, OK sends the same request again, so it is counted twice.
        using (var play = Enter("flyhb", ""))
        {
            Catch(play, "flyhb1");
            play.Do("click Canvas/Open", "wait 3.5");
            Assert.True(play.Shown("mainui/NoticePanel"));
            Reply(play, "/redPocket/openRedPocket", "{ 'flag': '1', 'result': '10000' }");
            play.Do("click mainui/NoticePanel/OK", "wait 1");
            Assert.Equal(2, play.Asked("/redPocket/openRedPocket"));
            Assert.True(play.Shown("Canvas/AwardView/Miss"));
            Assert.False(play.Shown("Canvas/AwardView/Award"));
        }
    }

    [Fact]
    public void FlyHB2_CatchReportAwardPrizePanelThenNextFind()
    {
        using (var play = Enter("flyhb2", Find + ", '/redPocket/openRedPocket': { 'flag': '1', 'result': { 'prizeId': 2, 'prizeValue': 10 } }"))
        {
            // From the two-entry Find list only flyhb0 exists, and its tip arrow tipui0 is shown.
            Assert.NotNull(play.Find("flyhb0"));
            Assert.Null(play.Find("flyhb1"));
            Assert.True(play.Shown("Canvas/tipui0"));
            Catch(play, "flyhb0");
            // In flyhb2 the catch alone opens the envelope: the sound, the report and the open
            // request all follow without a click on Open.
            Assert.True(SoundPlayed());
            // Single also checks that the report was sent exactly once.
            GameServer.Request report = play.Server.Requests.Single(r => r.Path == "/util/reportEnvelopeMsg");
            Assert.Equal("e1", report.Query["eId"]);
            Assert.Equal("7", report.Query["pid"]);
            Assert.Equal(1, play.Asked("/redPocket/openRedPocket"));
            // prizeId 2 with prizeValue 10 fills the Value text of the award_flux panel.
            Assert.Contains("mainui/prizepanel/award_flux/Value \"10元话费\"", play.Screen);
            // The caught envelope object is gone while the prize panel is up.
            Assert.Null(play.Find("flyhb0"));
            play.Do("click mainui/prizepanel/award_flux/Image", "wait 1");
            Assert.False(play.Shown("mainui/prizepanel"));
            // Closing the prize panel asks for the envelope list again, and flyhb0 is shown anew
            // from that reply.
            Assert.Equal(2, play.Asked("/util/findEnvelopMsg"));
            Assert.True(play.Shown("flyhb0"));
            // An unknown prizeId such as 99 ends on the award_miss panel. Its close also asks for
            // the list again, which makes three finds.
            Reply(play, "/redPocket/openRedPocket", "{ 'flag': '1', 'result': { 'prizeId': 99 } }");
            Catch(play, "flyhb0");
            play.Do("click mainui/prizepanel/award_miss/Image", "wait 1");
            Assert.Equal(3, play.Asked("/util/findEnvelopMsg"));
        }
    }

    [Fact]
    public void FlyHB2_EnvelopeInSightOpensWhileAnotherIsOnScreen()
    {
        using (var play = Enter("flyhb2", "'/util/findEnvelopMsg': { 'flag': '1', 'result': [ { 'type': '1', 'envelopID': 'e1', 'id': '7' }, { 'type': '1', 'envelopID': 'e2', 'id': '8' } ] }"))
        {
            Transform first = play.Find("flyhb0").transform;
            Vector3 dir = first.position - Camera.main.transform.position;
            // Moves flyhb1 3 units to the side of flyhb0, perpendicular to the line of sight (the
            // cross product of dir and up), so both lie in view. The report must still name e1,
            // the envelope the camera was turned to.
            play.Find("flyhb1").transform.position = first.position + Vector3.Cross(dir, Vector3.up).normalized * 3;
            Catch(play, "flyhb0");
            Assert.Equal("e1", play.Server.Requests.Single(r => r.Path == "/util/reportEnvelopeMsg").Query["eId"]);
        }
    }

    [Fact]
    public void FlyHB2_EmptyListOpensCrazyLimitWhoseCloseExits()
    {
        // An empty result list builds no envelope and opens the crazylimit panel; its close
        // returns to the lobby's MainView.
        using (var play = Enter("flyhb2", "'/util/findEnvelopMsg': { 'flag': '1', 'result': [] }"))
        {
            Assert.Null(play.Find("flyhb0"));
            play.Do("click mainui/prizepanel/award_crazylimit/Image", "wait 1");
            Assert.True(play.Shown("Canvas/UIparent/MainView"));
        }
    }

    [Fact]
    public void FlyHB2_UrlAwardsOpenWebViewOrGoToPhoneApp()
    {
        using (var play = Enter("flyhb2", Find, "Android"))
        {
            // The web award's url points at the test server itself, which is given an HTML reply
            // for that path.
            string url = play.Server.Address + "/a.html";
            Reply(play, "/a.html", "'<html></html>'");
            Reply(play, "/redPocket/openRedPocket", "{ 'flag': '1', 'result': { 'prizeId': 3, 'url': '" + url + "' } }");
            Catch(play, "flyhb0");
            // The latest request carries the customID c1, reported during Enter, as customerId.
            Assert.Equal("c1", play.Server.Requests.Last().Query["customerId"]);
            play.Do("click mainui/prizepanel/award_coupon/Image", "wait 1");
            // prizeId 3 with a url opens that url in a UniWebView.
            Assert.Equal(url, Object.FindObjectOfType<UniWebView>().url);
            // prizeId 4 with a url instead asks the Android side to open it, seen as CallH5(u5) in
            // the recorded calls; no wait is needed after the click.
            Reply(play, "/redPocket/openRedPocket", "{ 'flag': '1', 'result': { 'prizeId': 4, 'url': 'u5' } }");
            Catch(play, "flyhb0");
            play.Do("click mainui/prizepanel/award_coupon/Image");
            Assert.Contains("currentActivity.CallH5(u5)", AndroidJavaObject.Calls);
        }
    }

    [Fact]
    public void FlyHB2_NetworkErrorsOpenNoticeWithRetry()
    {
        using (var play = Enter("flyhb2", ""))
        {
            // Replies are set in the order of this object's properties: find, then report, then
            // open. Each step therefore first fails with the notice and then succeeds on OK.
            JObject replies = JObject.Parse("{" + Find + ", '/redPocket/openRedPocket': { 'flag': '1', 'result': { 'prizeId': 1 } } }");
            foreach (JProperty reply in replies.Properties())
            {
                // The report only goes out after a catch, so the envelope is caught first and the
                // test then waits 175 before checking for the notice.
                if (reply.Name == "/util/reportEnvelopeMsg") { Catch(play, "flyhb0"); play.Do("wait 175"); }
                Assert.True(play.Shown("mainui/NoticePanel"));
                play.Server.SetReply(reply.Name, reply.Value);
                play.Do("click mainui/NoticePanel/OK", "wait 1");
                // Each path is asked twice: the failed try and the retry from OK.
                Assert.Equal(2, play.Asked(reply.Name));
            }
            // prizeId 1 ends on the award_coupon panel, with no notice left open.
            Assert.False(play.Shown("mainui/NoticePanel"));
            Assert.True(play.Shown("mainui/prizepanel/award_coupon"));
        }
    }
}
