/*
 * Drives the Bluetooth, compass, location, native map and phone bridge services through scripted
 * scene runs, and checks what each run changes in the scene. Each test opens a Play session for a
 * scene, optionally on a mobile platform, and feeds it commands with Do. The tests then read back
 * several things: the Java calls recorded in AndroidJavaObject.Calls, singleton state, panel
 * visibility, and projections between screen and map coordinates. Static delegates set by a test
 * are cleared again, so later tests do not append to a finished test's list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ServicesTests
{
    /// <summary>
    /// Path of the Bluetooth notice panel, used to find it, click its buttons and test whether its
    /// children are shown.
    /// </summary>
    const string Panel = "mainui/OpenBlueToochNoticePanel(Clone)";

    /// <summary>
    /// Native counter of map render events, compared before and after frames to confirm each render
    /// reached the native side.
    /// </summary>
    [DllImport("UnityMapRender")]
    static extern int GetRenderMapEventCount();

    static List<string> Calls { get { return AndroidJavaObject.Calls; } }

    /// <summary>
    /// Starts a scan with the explicit campus names when self is true, and with the overload that
    /// takes no names otherwise. The returned list is filled later by the callback, as "ok device",
    /// so a test reads it only after sending callbacks.
    /// </summary>
    static List<string> Scan(bool self)
    {
        var got = new List<string>();
        Action<bool, string> done = (ok, device) => got.Add(ok + " " + device);
        if (self) SingletonBehaviour<BluetoothManager>.Instance.ScanBlueTooch(new[] { "campus-A1", "campus-B2" }, done);
        else SingletonBehaviour<BluetoothManager>.Instance.ScanBlueTooch(done);
        return got;
    }

    [Fact]
    public void BluetoothCampusCheck()
    {
        using (var play = new Play("map"))
        {
            // Without a mobile platform a scan reports success at once with an empty device name
            // ("True "). The panel still opens and closes after 0.1 seconds.
            foreach (bool self in new[] { true, false })
            {
                Assert.Equal(new[] { "True " }, Scan(self));
                Assert.NotNull(play.Find(Panel));
                play.Do("wait 0.1");
                Assert.Null(play.Find(Panel));
            }
        }
        // On Android the scan asks whether Bluetooth is enabled. A reply of 0 shows the prompt,
        // and OK opens Bluetooth. The enable callback then starts the scan with Loading shown and
        // OK hidden.
        using (var play = new Play("map", "{}", "Android"))
        {
            var got = Scan(true);
            Assert.Contains("getInstance.RequestBluetoothIsEnable()", Calls);
            play.Do("send BluetoothManager OnRequestBluetoothIsEnableCallBack 0", "click " + Panel + "/OK");
            Assert.Contains("getInstance.OpenBluetooth()", Calls);
            play.Do("send BluetoothManager OnBluetoothEnableCallBack", "wait 0.1");
            Assert.True(play.Shown(Panel + "/Loading"));
            Assert.False(play.Shown(Panel + "/OK"));
            Assert.Contains("getInstance.OnScanStart(1)", Calls);
            // B2 is reported first and ends the scan as campus-B2. A1, sent afterwards, adds
            // nothing, so the callback fires once and the scan stops.
            play.Do("send BluetoothManager OnScanCallBack B2", "send BluetoothManager OnScanCallBack A1", "wait 0.1");
            Assert.Equal(new[] { "True campus-B2" }, got);
            Assert.Contains("getInstance.OnScanStop()", Calls);
            Assert.Null(play.Find(Panel));
        }
    }

    // The service check (VT_Service) sends each scanned device to a fixed outside host, so no device is scanned here.
    [Fact]
    public void BluetoothCheck_PromptCancelOnlyCloses_NoSuccessIn15sFailsOnce()
    {
        using (var play = new Play("map", "{}", "Android"))
        {
            Scan(true);
            // Cancelling the prompt closes the panel without any scan stop and without a result.
            play.Do("send BluetoothManager OnRequestBluetoothIsEnableCallBack 0", "click " + Panel + "/Cancel", "wait 0.1");
            Assert.Null(play.Find(Panel));
            Assert.DoesNotContain("getInstance.OnScanStop()", Calls);
            var got = Scan(false);
            // A reply of 1 skips the prompt. At 14.5 seconds Loading is still shown and nothing is
            // reported. After another second a single "False " arrives, and the late A1 report
            // adds nothing.
            play.Do("send BluetoothManager OnRequestBluetoothIsEnableCallBack 1", "wait 14.5");
            Assert.True(play.Shown(Panel + "/Loading"));
            Assert.Empty(got);
            play.Do("wait 1", "send BluetoothManager OnScanCallBack A1", "wait 1");
            Assert.Equal(new[] { "False " }, got);
            Assert.Null(play.Find(Panel));
        }
    }

    [Fact]
    public void Compass()
    {
        using (var play = new Play("mapnative", "{}", "Android"))
        {
            // Loading the native map scene on Android starts the compass.
            Assert.Contains("getInstance.onStart()", Calls);
            CompassManager compass = SingletonBehaviour<CompassManager>.Instance;
            play.Do("send CompassManager OnCompassUpdate 90", "wait 0.1");
            Assert.Equal(90f, compass.GetDegree());
            Assert.Contains("getInstance.rotationMap(90)", Calls);
            // A value that is not a number sets the degree to 0.
            play.Do("send CompassManager OnCompassUpdate north");
            Assert.Equal(0f, compass.GetDegree());
            // Leaving the scene stops the compass.
            SceneManager.LoadScene("map");
            play.Do("wait 0.1");
            Assert.Contains("getInstance.onStop()", Calls);
        }
    }

    [Fact]
    public void Location()
    {
        var got = new List<string>();
        // Resetting to the default makes the first callback's previous latitude 0, as in the first
        // expected entry.
        LocationManager.gLocation = default(LocationCoor);
        LocationManager.gLocationDelegate = (last, now) => got.Add(last.latitude + ">" + now.latitude);
        LocationManager.gUpdateLocationDelegate = (last, now) => got.Add(last.latitude + ">>" + now.latitude);
        MapLocationManager.gLocationDelegate = now => got.Add("map " + now.latitude);
        MapLocationManager.gUpdateLocationDelegate = now => got.Add("map>> " + now.latitude);
        // Without a platform no delegate fires at first. After 0.1 seconds a fixed position is
        // set.
        using (var play = new Play("map"))
        {
            Assert.Empty(got);
            play.Do("wait 0.1");
            Assert.Equal(104.0672153234, LocationManager.gLocation.longitude);
        }
        using (var play = new Play("map", "{}", "Android"))
        {
            play.Do("wait 0.1");
            Assert.Contains("getInstance.OpenGPS()", Calls);
            // Touching Instance creates the singleton, so the MapLocationManager sends below have
            // a receiver.
            SingletonBehaviour<MapLocationManager>.Instance.ToString();
            play.Do("send GameManager OnLocation {\"latitude\":31,\"longitude\":105}",
                "send GameManager OnUpdateLocation {\"latitude\":32,\"longitude\":106}",
                "send MapLocationManager OnLocation {\"latitude\":33,\"longitude\":107}",
                "send MapLocationManager OnUpdateLocation {\"latitude\":34,\"longitude\":108}");
            // The expected order traces the sends one by one. The startup position arrives from 0,
            // and OnLocation 31 follows from that start. OnUpdateLocation then logs with ">>" from
            // 31 to 32. The map manager's delegates log only the new latitude.
            Assert.Equal(new[] { "0>30.5456120001", "30.5456120001>31", "31>>32", "map 33", "map>> 34" }, got);
            Assert.Equal(106, LocationManager.gLocation.longitude);
            Assert.Equal(108, MapLocationManager.gLocation.longitude);
        }
        // Static delegates outlive the test and would keep writing to got.
        LocationManager.gLocationDelegate = LocationManager.gUpdateLocationDelegate = null;
        MapLocationManager.gLocationDelegate = MapLocationManager.gUpdateLocationDelegate = null;
    }

    static void Near(Vector3 want, Vector3 got)
    {
        // Allows under half a unit of distance between the two points.
        Assert.True((want - got).magnitude < 0.5f, want + " != " + got);
    }

    [Fact]
    public void NativeMap()
    {
        using (var play = new Play("mapnative"))
        {
            MapManager map = SingletonBehaviour<MapManager>.Instance;
            MapNative native = map.mMapNative;
            Assert.IsType<MapNative_PC>(native);
            // Over 0.4 seconds of waiting, 12 frames render. The native event counter rises by the
            // same 12.
            int renders = 0, events = GetRenderMapEventCount();
            MapRender.gRenderOverDelegate = () => renders++;
            play.Do("wait 0.3", "send CompassManager OnCompassUpdate 90", "wait 0.1");
            MapRender.gRenderOverDelegate = null;
            Assert.Equal(12, renders);
            Assert.Equal(events + 12, GetRenderMapEventCount());
            Assert.Equal(90f, native.GetRotationMap());

            // With compass rotation off, a 30 pixel horizontal drag turns the map from 90 to 120
            // degrees.
            map.mMapTouch.EnableRotationByCompass(false);
            play.Do("touch Began 500 900", "touch Moved 530 900");
            Assert.Equal(120f, native.GetRotationMap());

            map.mMapTouch.mEnableMoveMap = true;
            // The location under the finger at 500,900 follows the drag and lands at 400,700.
            LocationCoor place = native.FromScreenToLocation(500, 900);
            play.Do("touch Began 500 900", "touch Moved 400 700");
            Near(new Vector3(400, 700), native.FromLocationToScreen(place.latitude, place.longitude));

            var nav = new MapNavigation();
            nav.OnInit(map);
            // Starting navigation turns off moving, rotation and compass rotation, even though
            // moving was enabled just before.
            nav.StartNavigation(place, place);
            Assert.False(map.mMapTouch.mEnableMoveMap || map.mMapTouch.mEnableRotationMap || map.mMapTouch.mRotationMapByCompass);
            LocationCoor centre = native.FromScreenToLocation(400, 500), side = native.FromScreenToLocation(600, 500);
            // The fingers spread from 200 to 240 pixels apart around 400,500. The midpoint stays
            // fixed. A point 200 pixels to the side ends 200 times 2 to the 0.2, about 230, from
            // the centre, which is less than the 1.2 ratio of the fingers.
            play.Do("touch Began 300 500 Began 500 500", "touch Moved 280 500 Moved 520 500");
            Near(new Vector3(400, 500), native.FromLocationToScreen(centre.latitude, centre.longitude));
            Near(new Vector3(400 + 200 * Mathf.Pow(2, 0.2f), 500), native.FromLocationToScreen(side.latitude, side.longitude));
            nav.StopNavigation();
            // Stopping navigation restores moving and rotation but leaves compass rotation and
            // zoom off.
            Assert.True(map.mMapTouch.mEnableMoveMap && map.mMapTouch.mEnableRotationMap && !map.mMapTouch.mRotationMapByCompass && !map.mMapTouch.mEnableZoomMap);
        }
    }

    [Fact]
    public void NativeMap_TouchesStartingOnUiOrMapObjectDontMoveIt()
    {
        using (var play = new Play("mapnative"))
        {
            MapManager map = SingletonBehaviour<MapManager>.Instance;
            map.mMapTouch.mEnableMoveMap = true;
            LocationCoor centre = map.mMapNative.FromScreenToLocation(540, 960);
            SingletonUI<NoticePanel>.Instance.Open("notice");
            Vector2 ui = play.Find("mainui/NoticePanel/OK").GetComponent<RectTransform>().screenRect.center;
            // A drag that starts on the panel's button must not move the map. The click then
            // closes the panel.
            play.Do(string.Format("touch Began {0} {1}", ui.x, ui.y), string.Format("touch Moved {0} {1}", ui.x + 10, ui.y), "click mainui/NoticePanel/OK");
            // A 100 unit collider on the MapObject layer covers the touch at 540,960, so that drag
            // is ignored too.
            var role = new GameObject("Role", typeof(BoxCollider));
            role.layer = LayerMask.NameToLayer("MapObject");
            role.transform.localScale = new Vector3(100, 100, 1);
            play.Do("touch Began 540 960", "touch Moved 560 960");
            Near(new Vector3(540, 960), map.mMapNative.FromLocationToScreen(centre.latitude, centre.longitude));
            // A drag starting on open map moves the centre location 20 pixels right.
            play.Do("touch Began 800 1500", "touch Moved 820 1500");
            Near(new Vector3(560, 960), map.mMapNative.FromLocationToScreen(centre.latitude, centre.longitude));
        }
    }

    [Fact]
    public void NativeMap_LocationsOnThePlaneAndMoveAnimation()
    {
        using (var play = new Play("mapnative"))
        {
            MapNative native = SingletonBehaviour<MapManager>.Instance.mMapNative;
            LocationCoor from = new LocationCoor(30.5, 104), to = new LocationCoor(30.501, 104.002);
            native.MoveToLatLngAnimation(from, to);
            // After 0.1 seconds the centre lies strictly between the start and target latitudes,
            // so the move is animated rather than a jump.
            play.Do("wait 0.1");
            LocationCoor centre = native.FromScreenToLocation(540, 960);
            Assert.InRange(centre.latitude, 30.5001, 30.5009);
            play.Do("wait 0.5");
            Near(new Vector3(540, 960), native.FromLocationToScreen(to.latitude, to.longitude));
            to = new LocationCoor(to.latitude, 104.009);
            native.MoveToLatLngAnimation(new LocationCoor(to.latitude, 104.002), to);
            play.Do("wait 0.5");
            Near(new Vector3(540, 960), native.FromLocationToScreen(to.latitude, to.longitude));
            // Animating from a point to itself leaves the view centred on the previous target.
            native.MoveToLatLngAnimation(from, from);
            play.Do("wait 0.5");
            Near(new Vector3(540, 960), native.FromLocationToScreen(to.latitude, to.longitude));

            Vector3 world;
            // The centred location maps to the world origin. A point 0.001 degrees north gets z
            // above 1. A point a whole degree away is rejected.
            Assert.True(SingletonBehaviour<MapManager>.Instance.LocationToWorldPosition(to.latitude, to.longitude, out world));
            Near(Vector3.zero, world);
            Assert.True(SingletonBehaviour<MapManager>.Instance.LocationToWorldPosition(to.latitude + 0.001, to.longitude, out world));
            Assert.True(world.z > 1);
            Assert.False(SingletonBehaviour<MapManager>.Instance.LocationToWorldPosition(to.latitude + 1, to.longitude, out world));
        }
    }

    [Fact]
    public void PhoneAppBridges()
    {
        using (var play = new Play("mapnative"))
        {
            user_info user = Singleton<GlobalDataManager>.Instance.global_user_info;
            // Default user data is in place before any native info arrives.
            Assert.Equal("1", user.vip);
            Assert.Equal(1007, user.enterSceneID);
            Assert.Equal(play.Server.Address, GameConfig.cServerAddress);
            var got = new List<string>();
            Action<string> listener = value => got.Add(value);
            NativeManager native = SingletonBehaviour<NativeManager>.Instance;
            native.addAction("share", listener);
            // Only messages whose msgTable matches a registered name reach its listener, so
            // "other" is dropped.
            play.Do("send NativeManager MessageEvent {\"msgTable\":\"share\",\"msgValue\":\"ok\"}",
                "send NativeManager MessageEvent {\"msgTable\":\"other\",\"msgValue\":\"x\"}");
            native.removeAction("share", listener);
            // After removeAction the share message is not delivered. The native info callback
            // replaces the user's customID.
            play.Do("send NativeManager MessageEvent {\"msgTable\":\"share\",\"msgValue\":\"again\"}",
                "send NativeManager CallBack_NativeInfo {\"customID\":\"c9\",\"vip\":\"0\"}");
            Assert.Equal(new[] { "ok" }, got);
            Assert.Equal("c9", Singleton<GlobalDataManager>.Instance.global_user_info.customID);
            // On the PC run, QuitPlug quits the application.
            native.QuitPlug();
            Assert.True(Application.hasQuit);
        }
        foreach (string platform in new[] { "Android", "IPhonePlayer" })
        {
            using (var play = new Play("mapnative", "{}", platform))
            {
                NativeManager native = SingletonBehaviour<NativeManager>.Instance;
                // On mobile platforms QuitPlug(true) does not quit. On iPhone the logic state
                // stays Init. On Android each call appears on currentActivity in order, after the
                // receiver is registered, and ShareWX is passed as 2.
                native.QuitPlug(true);
                native.CallH5("h5");
                native.CallARData("{}");
                native.Share("t", "i", "u", ShareType.ShareWX);
                Assert.False(Application.hasQuit);
                if (platform == "IPhonePlayer") Assert.Equal("Init", SingletonBehaviour<LogicManager>.Instance.CurrentState);
                else Assert.Equal(new[] { "currentActivity.SetUnityReceiver(NativeManager)", "currentActivity.QuitPlug(true)", "currentActivity.CallH5(h5)", "currentActivity.CallARData({})", "currentActivity.ShareSdk(t, i, u, 2)" },
                    Calls.Where(c => c.StartsWith("currentActivity.")));
            }
        }
    }
}
