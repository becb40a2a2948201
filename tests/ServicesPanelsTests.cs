// Sound, web view, phone camera, goods, UI panels, banners, view pool, plug-in config, scene infos.
using System;
using System.IO;
using System.Linq;
using BulletinTool;
using EasyGameTemplate;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts the map scene through Play and drives one shared service or panel directly. It
/// then checks the effects on scene objects, recorded server requests or console output.
/// </summary>
public class ServicesPanelsTests
{
	/// <summary>
	/// Captures what act writes to Console.Out. The finally restores the previous writer even when
	/// act throws, so later output is not lost. SetOut is process-wide, so captures hold only while
	/// tests run one at a time.
	/// </summary>
	static string Log(Action act)
	{
		TextWriter old = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try { act(); } finally { Console.SetOut(old); }
		return log.ToString();
	}

	[Fact]
	public void SoundManagerCrossfadesMusicAndSharesFiveEffectChannels()
	{
		using (var play = new Play("map"))
		{
			SoundManager s = SingletonBehaviour<SoundManager>.Instance;
			s.PlayMusic(ResourceSource.plug, "music_a");
			play.Do("wait 1.5");
			// mMusics[0] holds the current music source, and a crossfade moves the new clip to a
			// different source while the old one fades.
			AudioSource a = s.mMusics[0];
			s.PlayMusic(ResourceSource.plug, "music_b", true, 0.5f);
			play.Do("wait 0.3");
			AudioSource b = s.mMusics[0];
			// 0.3 s into a crossfade to music_b at volume 0.5, a still plays below 1 and b is
			// between 0 and 0.5.
			Assert.True(a != b && a.isPlaying && a.volume < 1f && b.volume > 0f && b.volume < 0.5f);
			play.Do("wait 1");
			// By 1.3 s the fade is over: a has stopped and b sits at exactly 0.5.
			Assert.True(!a.isPlaying && b.isPlaying && b.volume == 0.5f);
			// With durn false the clip is swapped on source b at once and its volume resets to 1.
			s.PlayMusic(ResourceSource.plug, "music_a", durn: false);
			Assert.True(b.isPlaying && b.volume == 1f && b.clip.name == "music_a");

			// Six sounds go to five channels. Volumes 0.1 to 0.5 fill channels 0 to 4, and the
			// sixth call (0.6) reuses channel 0, giving 0.6, 0.2, 0.3, 0.4, 0.5.
			for (int i = 1; i <= 6; i++) s.PlaySound(ResourceSource.plug, "click", true, i / 10f);
			Assert.Equal(new[] { 0.6f, 0.2f, 0.3f, 0.4f, 0.5f }, s.mSounds.Select(x => x.volume));
			// StopSound stops only channel 0 even though all five play click. PauseSound pauses
			// every source, and StopPauseSound resumes the paused ones, so channels 1 to 4 and b
			// play again while channel 0 stays stopped.
			s.StopSound("click");
			s.PauseSound();
			Assert.DoesNotContain(s.mSounds.Concat(s.mMusics), x => x.isPlaying);
			s.StopPauseSound();
			Assert.Equal(new[] { false, true, true, true, true }, s.mSounds.Select(x => x.isPlaying));
			Assert.True(b.isPlaying);
			// StopMusic matches by clip name, and b now plays music_a.
			s.StopMusic("music_a");
			Assert.False(b.isPlaying);

			// The delay is in seconds: 1 s, then click.wav's 0.1 s.
			s.PlaySound(ResourceSource.plug, "click", delay: 1);
			play.Do("wait 0.5");
			// At 0.5 s the source reports playing but its time is still 0 while the delay runs. At
			// 1.5 s the clip has finished.
			Assert.True(s.mSounds[0].isPlaying && s.mSounds[0].time == 0f);
			play.Do("wait 1");
			Assert.False(s.mSounds[0].isPlaying);

			AudioSource[] all = s.mSounds.Concat(s.mMusics).ToArray();
			// The playing state of every source is saved so the asserts can show that a missing
			// clip only logs and starts or stops nothing.
			string playing = string.Join(",", all.Select(x => x.isPlaying));
			Assert.Contains("Sound:none is null", Log(() => s.PlaySound(ResourceSource.plug, "none")));
			Assert.Contains("music:none is null", Log(() => s.PlayMusic(ResourceSource.plug, "none")));
			Assert.Equal(playing, string.Join(",", all.Select(x => x.isPlaying)));
		}
	}

	[Fact]
	public void WebManagerOpensPagesInOneViewAndRebuildsItAfterAFailedLoad()
	{
		// Only /map.html has a reply, so /none.html drives the failed-load path.
		using (var play = new Play("map", "{\"/map.html\": \"<html>map</html>\"}"))
		{
			play.Do("wait 1");
			map_GameManager.Instance.OpenMap("A", "7");
			// LoadingPanel shows until the page loads, within 0.2 s, and OpenMap passes its second
			// argument as storeId.
			Assert.True(play.Shown("mainui/LoadingPanel"));
			play.Do("wait 0.2");
			Assert.False(play.Shown("mainui/LoadingPanel"));
			UniWebView view = play.Find("WebManager/Web").GetComponent<UniWebView>();
			Assert.True(view.visible);
			Assert.Equal("7", play.Server.Requests.Last(r => r.Path == "/map.html").Query["storeId"]);

			SingletonBehaviour<WebManager>.Instance.Open(play.Server.Address + "/map.html?storeId=8", false);
			play.Do("wait 0.2");
			// A second Open reuses the same UniWebView instead of building a new one.
			Assert.Same(view, play.Find("WebManager/Web").GetComponent<UniWebView>());
			Assert.Equal("8", play.Server.Requests.Last().Query["storeId"]);

			view.WebViewDone("");
			play.Do("wait 0.1");
			// WebViewDone destroys the view, and Unity's overloaded bool makes !view true for a
			// destroyed component. A Web object is expected to exist again afterwards.
			Assert.True(!view && play.Find("WebManager/Web"));

			SingletonBehaviour<WebManager>.Instance.Open(play.Server.Address + "/none.html");
			play.Do("wait 0.2");
			// After a failed load, Web is gone and LoadingPanel is hidden. The next Open at 272
			// builds a visible view again.
			Assert.Null(play.Find("WebManager/Web"));
			Assert.False(play.Shown("mainui/LoadingPanel"));
			SingletonBehaviour<WebManager>.Instance.Open(play.Server.Address + "/map.html");
			play.Do("wait 0.2");
			Assert.True(play.Find("WebManager/Web").GetComponent<UniWebView>().visible);
		}
	}

	[Fact]
	public void PhoneCameraShowsTheFirstDeviceBehindEveryCameraAndPauses()
	{
		using (var play = new Play("map"))
		{
			// Two devices with Back listed first; the asserts expect the first device to be the
			// one that plays.
			WebCamTexture.SetDevices(new WebCamDevice("Back", false), new WebCamDevice("Front", true));
			Camera cam = Scenes.Make<Camera>("PhoneCamera");
			MeshRenderer quad = Scenes.Make<MeshRenderer>("Quad", q => q.enabled = false, cam.transform);
			// Init(640, 30) runs in the setup callback, and 640 reappears as requestedWidth.
			Scenes.Make<PhoneCameraManager>("PhoneCameraManager", m => { m.mPhoneCamera = cam; m.mMeshRenderer = quad; m.Init(640, 30); });
			play.Do("wait 0.2");
			Camera main = Camera.main;
			var tex = (WebCamTexture)quad.material.mainTexture;
			Assert.True(quad.enabled && tex.isPlaying && tex.deviceName == "Back" && tex.requestedWidth == 640);
			Assert.Equal(new Vector3(1920, 1080, 1), quad.transform.localScale);
			// While the feed runs, the main camera clears only depth so the quad shows behind it.
			// Pause restores Skybox, disables the phone camera and stops the texture, and RePlay
			// reverses all three.
			Assert.Equal(CameraClearFlags.Depth, main.clearFlags);

			SingletonBehaviour<PhoneCameraManager>.Instance.Pause();
			Assert.True(main.clearFlags == CameraClearFlags.Skybox && !cam.enabled && !tex.isPlaying);
			SingletonBehaviour<PhoneCameraManager>.Instance.RePlay();
			Assert.True(main.clearFlags == CameraClearFlags.Depth && cam.enabled && tex.isPlaying);
		}
		using (var play = new Play("map"))
		{
			// With no devices, the manager is expected to log the checked text, leave the quad
			// disabled and keep the main camera on Skybox.
			WebCamTexture.SetDevices();
			MeshRenderer quad = Scenes.Make<MeshRenderer>("Quad", q => q.enabled = false);
			string log = Log(() =>
			{
				Scenes.Make<PhoneCameraManager>("PhoneCameraManager", m => m.mMeshRenderer = quad);
				play.Do("wait 0.2");
			});
			Assert.Contains("无摄像头", log);
			Assert.True(!quad.enabled && Camera.main.clearFlags == CameraClearFlags.Skybox);
		}
	}

	[Fact]
	public void GoodsOperateManagerSendsValuesUnderTheUrlsNames()
	{
		const string url = "/ZHBSManage/activityConfiguration/activityCurrency";
		// Each operation posts to url plus Query, Add or Reduce, and every reply carries flag 1.
		string replies = "{\"" + url + "Query\": {\"flag\": 1, \"result\": {\"num\": 5}}, \"" + url + "Add\": {\"flag\": 1}, \"" + url + "Reduce\": {\"flag\": 1}}";
		using (var play = new Play("map", replies))
		{
			// customID from the native info callback becomes customerId in every request, so it is
			// sent before the requests are made.
			play.Do("wait 1", "send NativeManager CallBack_NativeInfo {\"customID\":\"c1\"}");
			string got = "";
			// ok appends each reply's flag, so three successes give "111" whatever order they
			// arrive in.
			Action<HttpRespondData> ok = d => got += FJsonData.CreateData(d).flag;
			GoodsOperateManager goods = Singleton<GoodsOperateManager>.Instance;
			goods.RequestQueryGoods(3, ok, null);
			goods.RequestAddGoods(3, 5, 7, ok, null);
			goods.RequestReduceGoods(3, 1, 7, ok, null, "p9");
			play.Do("wait 0.5");
			Assert.Equal("111", got);
			// Sent joins the query pairs of the last request to a path in recorded order, so the
			// asserts also fix parameter order.
			string Sent(string path) { var q = play.Server.Requests.Last(r => r.Path == url + path).Query; return string.Join(",", q.Select(p => p.Key + "=" + p.Value)); }
			Assert.Equal("customerId=c1,goodsType=3", Sent("Query"));
			// In RequestAddGoods(3, 5, 7, …), 3 is goodsType, 5 numberCurrency and 7 gameId. Only
			// Reduce adds prizeId, here "p9".
			Assert.Equal("customerId=c1,numberCurrency=5,gameId=7,goodsType=3", Sent("Add"));
			Assert.Equal("customerId=c1,numberCurrency=1,gameId=7,goodsType=3,prizeId=p9", Sent("Reduce"));
		}
	}

	/// <summary>
	/// Names of direct children in sibling order; grandchildren are not included.
	/// </summary>
	static string[] Names(Transform t) { return t.Cast<Transform>().Select(c => c.name).ToArray(); }

	[Fact]
	public void UIManagerPutsPanelsUnderMainuiByAnchorAndLayerAndClosesThem()
	{
		using (var play = new Play("map"))
		{
			play.Do("wait 1");
			UIManager ui = SingletonBehaviour<UIManager>.Instance;
			Transform main = play.Find("mainui").transform;
			var prize = ui.OpenUI<GameObject>("prizepanel", ResourceSource.game, Anchor.Center_Center, UILayer.Top).GetComponent<RectTransform>();
			var scan = ui.OpenUI<ScanScanScanPanel>("scanscanscanpanel", ResourceSource.game, Anchor.Full_Screen, UILayer.Top).GetComponent<RectTransform>();
			var low = new GameObject("low", typeof(RectTransform));
			ui.AddUI(low, Anchor.Right_Top, UILayer.Bottom);
			var bar = new GameObject("third", typeof(RectTransform)).GetComponent<RectTransform>();
			bar.sizeDelta = new Vector2(300, 120);
			ui.AddUI(bar.gameObject, Anchor.Top_Horizontal_Full_Screen, 3);
			// low is first even though it was added after the two Top panels, because it went on
			// the Bottom layer. All four sit before the scene's LoadingPanel.
			Assert.Equal(new[] { "low", "prizepanel", "scanscanscanpanel", "third", "LoadingPanel" }, Names(main).Take(5));
			// Center_Center puts both anchors at (0.5, 0.5), and Full_Screen spans 0 to 1 with
			// zero sizeDelta. Right_Top puts anchorMin at (1, 1), and Top_Horizontal_Full_Screen
			// spans the top edge, zeroing the width of 300 but keeping the height of 120.
			Assert.True(prize.anchorMin == new Vector2(0.5f, 0.5f) && prize.anchorMax == prize.anchorMin);
			Assert.True(scan.anchorMin == Vector2.zero && scan.anchorMax == Vector2.one && scan.sizeDelta == Vector2.zero);
			Assert.Equal(Vector2.one, low.GetComponent<RectTransform>().anchorMin);
			Assert.True(bar.anchorMin == new Vector2(0, 1) && bar.anchorMax == Vector2.one && bar.sizeDelta == new Vector2(0, 120));

			// CloseUI works by name, by object, and by the current name after a rename, leaving
			// third and LoadingPanel at the front.
			UIManager.CloseUI("prizepanel");
			UIManager.CloseUI(scan.gameObject);
			low.name = "renamed";
			UIManager.CloseUI("renamed");
			play.Do("wait 0.1");
			Assert.Equal(new[] { "third", "LoadingPanel" }, Names(main).Take(2));
			// OnReleaseUI also removes third, which CloseUI never touched.
			UIManager.OnReleaseUI();
			play.Do("wait 0.1");
			Assert.Equal("LoadingPanel", Names(main)[0]);
		}
	}

	[Fact]
	public void PrizePanelShowsTheAwardAndClosesWithItsCallback()
	{
		using (var play = new Play("map", "{\"/gift.html\": \"<html>gift</html>\"}"))
		{
			play.Do("wait 1");
			int closed = 0;
			// The panel is opened through UIManager before InstanceUI<PrizePanel>.Instance.Open
			// fills it.
			SingletonBehaviour<UIManager>.Instance.OpenUI<GameObject>("prizepanel", ResourceSource.game, Anchor.Center_Center, UILayer.Top);
			InstanceUI<PrizePanel>.Instance.Open("award_flux", "5元", () => closed++);
			play.Do("wait 0.1");
			Assert.Equal("5元", play.Find("mainui/prizepanel/award_flux/Value").GetComponent<Text>().text);
			play.Do("click mainui/prizepanel/award_flux/Image", "wait 0.1");
			// Clicking the item's Image runs the callback once and removes the panel.
			Assert.True(closed == 1 && !play.Find("mainui/prizepanel"));

			SingletonBehaviour<UIManager>.Instance.OpenUI<GameObject>("prizepanel", ResourceSource.game, Anchor.Center_Center, UILayer.Top);
			// This overload adds a page address and an intro in which ` becomes a space and ^ a
			// newline, so "a`b^c" reads "a b\nc".
			InstanceUI<PrizePanel>.Instance.Open("award_coupon", "券", play.Server.Address + "/gift.html", "a`b^c", () => closed++);
			play.Do("wait 0.1");
			PrizeItem item = play.Find("mainui/prizepanel/award_coupon").GetComponent<PrizeItem>();
			Assert.Equal("a b\nc", item.textIntroduce.text);
			// ToWeb loads the gift page in WebManager's shared view.
			item.ToWeb();
			play.Do("wait 0.2");
			Assert.Equal("/gift.html", play.Server.Requests.Last().Path);
			Assert.True(play.Find("WebManager/Web").GetComponent<UniWebView>().visible);
			// Close also runs the callback, bringing closed to 2.
			InstanceUI<PrizePanel>.Instance.Close();
			play.Do("wait 0.1");
			Assert.True(closed == 2 && !play.Find("mainui/prizepanel"));
		}
	}

	[Fact]
	public void BulletinControllerBuildsBannersOnlyForItsConfigsTables()
	{
		using (var play = new Play("map"))
		{
			play.Do("wait 1");
			var config = ScriptableObject.CreateInstance<BulletinConfig>();
			// news names a behaviour type by its full name. bad names map_GameManager, which the
			// test expects to fail as a banner behaviour.
			config.bannerList = new[]
			{
				new BannerConfig { bannerTable = "news", behaviourPath = "BulletinTool.clickBehaviour" },
				new BannerConfig { bannerTable = "bad", behaviourPath = "map_GameManager" }
			};
			RectTransform content = Scenes.Stretched("Content", play.Find("Canvas").transform);
			BulletinBanner template = Resources.Load<BulletinBanner>("lobby/prefab/banner/activityBanner");
			var controller = Scenes.Make<BulletinController>("Bulletin", c => c.SetInfo(config, template, content));
			// Of the three tables, other has no config, bad logs a build failure, and only news
			// yields a banner.
			string log = Log(() => controller.CreateBannerList(new[] { "bad", "news", "other" }));
			play.Do("wait 0.1");
			Assert.Contains("banner behaviour构建失败bad", log);
			Assert.Equal("news", Assert.Single(controller.bannerList).bannerTable);
			Assert.Single(Names(content));
			// content's height becomes one template banner's height, as exactly one banner was
			// built.
			Assert.Equal(template.GetComponent<RectTransform>().sizeDelta.y, content.sizeDelta.y);
			controller.ClearBanner();
			play.Do("wait 0.1");
			// ClearBanner empties both the list and content's children.
			Assert.True(controller.bannerList.Count == 0 && content.childCount == 0);
		}
	}

	/// <summary>
	/// Counts Pool_Disable calls so the test can see that the pool hook ran exactly once.
	/// </summary>
	class PoolItem : GamePoolAbstract
	{
		public int disabled;
		public override void Pool_Disable() { disabled++; }
	}

	[Fact]
	public void PoolDestoryHandsTheObjectToGamePoolManager()
	{
		using (var play = new Play("map"))
		{
			PoolItem item = Scenes.Make<PoolItem>("Item");
			item.Pool_Destory();
			play.Do("wait 0.1");
			// Pool_Destory deactivates the object rather than destroying it and calls Pool_Disable
			// once. A GamePoolManager object exists afterwards.
			Assert.True(item && !item.gameObject.activeSelf && item.disabled == 1);
			Assert.True(play.Find("GamePoolManager").GetComponent<GamePoolManager>());
		}
	}

	[Fact]
	public void LoadConfReadsThePlugConfig()
	{
		// gPlug_Conf is cleared first, so the asserts show that starting the scene loads it again:
		// channel 1, native package on, logic log off.
		GameConfig.gPlug_Conf = null;
		using (var play = new Play("map"))
		{
			Assert.Equal(1, GameConfig.gPlug_Conf.channel_id);
			Assert.True(GameConfig.gPlug_Conf.is_native_package && !GameConfig.gPlug_Conf.use_logiclog);
		}
	}

	[Fact]
	public void GlobalDataKeepsCopiesOfEnteredAndSelectedScenes()
	{
		using (var play = new Play("map"))
		{
			play.Do("wait 1");
			GlobalDataManager data = Singleton<GlobalDataManager>.Instance;
			var info = new enter_scene_info { enter_scene_name = "map", enter_scene_mould_id = "2" };
			SingletonBehaviour<GloSceneManager>.Instance.EnterScene(info, SceneType.lobby);
			enter_scene_info before = data.enter_scene_info;
			// The same info enters twice, and the copy stored by the first call moves to
			// last_enter_scene_info.
			SingletonBehaviour<GloSceneManager>.Instance.EnterScene(info, SceneType.lobby);
			data.SetSelectSceneInfo(info);
			// Changing info to mould 9 afterwards leaves both the current and the selected info at
			// 2, so both hold copies, and the current one is a new object, not before.
			info.enter_scene_mould_id = "9";
			play.Do("wait 1");
			Assert.True(play.Shown("Canvas/UIparent/MainView"));
			Assert.Same(before, data.last_enter_scene_info);
			Assert.Equal("2", data.GetCurrentEnterSceneInfo<enter_scene_info>().enter_scene_mould_id);
			Assert.Equal("2", data.GetSelectSceneInfo<enter_scene_info>().enter_scene_mould_id);
			Assert.NotSame(before, data.enter_scene_info);
		}
	}
}
