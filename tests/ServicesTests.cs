/*
 * Exercises the game's service singletons through the GameTest harness. Each fact drives a
 * component directly and moves simulated time with EngineHost.Run or rebuilds the engine with
 * EngineHost.Reset. It then checks state together with the printed log, whose tagged lines such as
 * "[audio]" and "[analytics]" are counted with Lines or filtered from Printed. Facts that change
 * shared statics, such as the store location or the data path, set them back before ending.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Analytics;
using TelraTia.Swrve;
using TelraTia.Telemetry;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's services (save, telemetry, voice-over, audio) and the first-commit parts on them.
/// </summary>
public class ServicesTests : GameTest
{
	public ServicesTests()
	{
		// The flow table below resolves MAIN_MENU to this scene, which only has to provide a View.
		EngineHost.RegisterScene("ServicesMenu", () => new GameObject("Menu").AddComponent<View>());
	}

	[Fact]
	public void MoreAppsButtonLogsItsTapAndFires()
	{
		// Each table entry reads action, view key, scene, so going to the main menu makes
		// MAIN_MENU the current key that the tap is logged with.
		FlowManager.Instance.LoadFlowTable("GO_TO_MAIN_MENU MAIN_MENU ServicesMenu");
		GenericFunctions.GoToMainMenu();
		MoreAppsUIButton button = new GameObject("MoreApps").AddComponent<MoreAppsUIButton>();
		bool fired = false;
		button.ButtonFiredResponse += () => fired = true;

		button.OnButtonFire();

		// Both the stored event and its printed line are checked, and the line must appear exactly
		// once.
		AnalyticsEvent logged = AnalyticsService.Events.Last();
		Assert.Equal("CrossPromotionmoreapps_Button_Tapped", logged.Name);
		Assert.Equal("MAIN_MENU", logged.Parameters["Location"]);
		Assert.Equal(1, Lines("[analytics] CrossPromotionmoreapps_Button_Tapped Location=MAIN_MENU"));
		Assert.True(fired);
	}

	[Fact]
	public void CustomButtonListenerHandsEachSubscriberTheActionOnce()
	{
		CustomButtonListener listener = new CustomButtonListener();
		List<string> first = new List<string>();
		List<string> second = new List<string>();
		listener.OnActionTriggered += first.Add;
		// The same handler added twice is expected to count as one subscription: first gets
		// OpenStore once, and a single removal then keeps RateThisApp from it.
		listener.OnActionTriggered += first.Add;
		listener.OnActionTriggered += second.Add;

		listener.OnAction("landano://OpenStore");
		listener.OnActionTriggered -= first.Add;
		listener.OnAction("landano://RateThisApp");

		Assert.Equal(new[] { "landano://OpenStore" }, first);
		Assert.Equal(new[] { "landano://OpenStore", "landano://RateThisApp" }, second);
	}

	[Fact]
	public void SwrveAndUserLocaleTakeTheStoreCountryOnlyWhenItIsTwoCapitals()
	{
		// The finally puts the store location back so later facts do not inherit an invalid value.
		try
		{
			// The store wakes in the boot scene, before Swrve starts with the account's country.
			Device.BillingStore.Country = "JP";
			GameHost.Boot();
			Assert.Equal("JP", SwrveComponent.Instance.SDK.Country);
			// Lowercase, three-letter and empty codes each fail the two-capitals rule, so
			// UserLocale falls back to the device location.
			foreach (string invalid in new[] { "jp", "JPN", "" })
			{
				TelemetryLocationInfo.StoreLocation = invalid;
				Assert.Equal(TelemetryLocationInfo.DeviceLocation, UserLocale.CountryCode);
			}
		}
		finally
		{
			TelemetryLocationInfo.StoreLocation = string.Empty;
		}
	}

	[Fact]
	public void SaveManagerKeepsValuesOnDiskAcrossRuns()
	{
		string dataPath = EngineHost.DataPath;
		// Written under the current data path; pointing the path elsewhere and resetting makes a
		// fresh SaveManager read a different folder.
		SaveManager.Instance.Save("FREE_LOOP_COMPLETED", true);

		EngineHost.DataPath = Path.Combine(dataPath, "other-device");
		EngineHost.Reset();
		Assert.False(SaveManager.Instance.ContainsKey("FREE_LOOP_COMPLETED"));
		// A key that was never saved returns the supplied default, here true.
		Assert.True(SaveManager.Instance.Load("OUTLINE_IS_LEFT", true));

		// With the path restored, the fresh instance reads the file written above, showing the
		// value lasted on disk.
		EngineHost.DataPath = dataPath;
		EngineHost.Reset();
		Assert.True(SaveManager.Instance.Load("FREE_LOOP_COMPLETED", false));
	}

	[Fact]
	public void VOQueueWaitsItsTurnAndLimitedLinesWaitTheirReplayDelay()
	{
		VOController vo = VOController.Instance;
		// With the placeholder lasting 1 s and a 0.5 s gap, the queued line cannot start before
		// 1.5 s.
		vo.DelayBetweenVOs = 0.5f;
		List<string> started = new List<string>();
		bool ended = false;

		// Placeholder lines last a silent second.
		vo.PlayVO(new VOController.sVOInfo("ServicesTest_Long"));
		vo.PlayVO(new VOController.sVOInfo("Store_Welcome02", true, false, queuedVOPlayed: started.Add), () => ended = true);
		// At 1.2 s the first line is still speaking and the queued one has not started; after 1.5
		// s more (2.7 s) it started at 1.5 s and ended at 2.5 s.
		EngineHost.Run(1.2f);
		Assert.Equal(1, Lines("[audio] play ServicesTest_Long"));
		Assert.Empty(started);
		Assert.True(vo.IsVOPlaying);
		EngineHost.Run(1.5f);
		Assert.Equal(new[] { "Audio/VO/Store_Welcome02" }, started);
		Assert.True(ended);
		Assert.False(vo.IsVOPlaying);

		// A line that does not queue cuts the one speaking and drops the queue; a limited line is
		// skipped until its replay delay has passed, or for the session when that is 0.
		vo.PlayVO(new VOController.sVOInfo("ServicesTest_Long"));
		vo.PlayVO(new VOController.sVOInfo("Store_Welcome02", true));
		// Rounds start 20 s apart, at 0, 20 and 40 s. MainMenu_Return has a 30 s replay delay, so
		// it plays at 0 and 40 s but not at 20 s, for 2 plays. Store_Welcome02 was dropped from
		// the queue by the first cut, so its count stays at the 1 from above.
		for (int i = 0; i < 3; i++)
		{
			vo.PlayVO(new VOController.sVOInfo("MainMenu_Return", false, true, 30f));
			vo.PlayVO(new VOController.sVOInfo("MainMenu_Welcome01", true, true));
			EngineHost.Run(20f);
		}
		Assert.Equal(new[] { 1, 2, 1 }, new[] { Lines("[audio] play Store_Welcome02"), Lines("[audio] play MainMenu_Return"), Lines("[audio] play MainMenu_Welcome01") });

		// A new session (a new controller) plays the once-per-session lines again.
		VOConstants.SetSingleSessionVOAsPlayed("Store_Welcome01");
		Assert.False(VOConstants.CanPlaySingleSessionVO("Store_Welcome01"));
		// Reset builds a new controller, so the session record of played lines starts empty again.
		EngineHost.Reset();
		Assert.True(VOConstants.CanPlaySingleSessionVO("Store_Welcome01"));
	}

	[Fact]
	public void LoopingSFXRunsStartLoopAndEndClips()
	{
		// 4410 samples at 44100 Hz make each clip one tenth of a second long.
		AudioClip start = AudioClip.Create("DrawStart", 4410, 1, 44100, false);
		AudioClip loop = AudioClip.Create("DrawLoop", 4410, 1, 44100, false);
		AudioClip end = AudioClip.Create("DrawEnd", 4410, 1, 44100, false);
		AudioManager audio = AudioManager.Instance;

		audio.PlayLoopingSFX("Draw", start, loop, end, 1f, true);
		EngineHost.Run(0.5f);
		// A repeat play of a key that is already running must add no line.
		audio.PlayLoopingSFX("Draw", start, loop, end, 1f, false);
		audio.StopLoopingSFX("Draw", false);
		// A second stop finds nothing running and must not play the end clip again.
		audio.StopLoopingSFX("Draw", false);
		audio.PlayLoopingSFX("Draw", loop, 1f, true);
		// Stopping with true ends the loop without DrawEnd, as the expected list shows.
		audio.StopLoopingSFX("Draw", true);
		EngineHost.Run(0.5f);

		string[] played = Printed().Where(l => l.StartsWith("[audio]")).ToArray();
		Assert.Equal(new[] { "[audio] play DrawStart", "[audio] play DrawLoop", "[audio] play DrawEnd", "[audio] play DrawLoop" }, played);
	}
}
