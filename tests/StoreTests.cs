/*
 * Checks the store-facing parts against the game's data files: pack and item locks, the
 * locked-action button, sorted lockable lists, the age gate, the store view with its pack
 * controller, and interstitials with their Swrve configuration. StartFlow loads a two-entry flow
 * table and runs the engine briefly so the store has started before the view is read. Open
 * triggers an action and steps once so the new view becomes current. Buy marks a product as paid
 * in BillingStore before buying it; without that mark the store logs "not paid".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Advertisement;
using Analytics;
using Device;
using JsonUtilities;
using TelraTia.AdvertisementHelperModule;
using TelraTia.AgeGates;
using TelraTia.StoreFront;
using TelraTia.Swrve.Advertisements;
using UnityEngine;
using Xunit;

/// <summary>
/// Packs and locks, the store, the age gate and the ads, on the game's data files.
/// </summary>
public class StoreTests : GameTest
{
	public StoreTests()
	{
		StoreScenes.Register();
		// The flow table uses this scene for both BASE and SETTINGS. Its Premium button is locked
		// on Gold and otherwise triggers GO_TO_SETTINGS.
		EngineHost.RegisterScene("StoreTestBase", () =>
			StoreScenes.BuildLockedButton("Premium", new GameObject("Base").AddComponent<ParametersView>().transform, Vector3.zero, "Gold", "GO_TO_SETTINGS"));
	}

	/// <summary>
	/// Starts on a view keyed BASE (GO_TO_SETTINGS opens one keyed SETTINGS) with a button for
	/// the locked item Gold, once the store has started.
	/// </summary>
	private static ParametersView StartFlow()
	{
		FlowManager.Instance.LoadFlowTable("START BASE StoreTestBase\nGO_TO_SETTINGS SETTINGS StoreTestBase");
		EngineHost.Run(2f / 30f);
		return (ParametersView)FlowManager.Instance.CurrentView;
	}

	private static T Open<T>(string action) where T : View
	{
		// TriggerAction reports whether the action was handled, and the step lets the new view
		// take over as current.
		Assert.True(FlowManager.Instance.TriggerAction(action));
		EngineHost.Step();
		return (T)FlowManager.Instance.CurrentView;
	}

	private static void Buy(string product)
	{
		BillingStore.MarkBought(product);
		InAppStore.Instance.BuyProduct(product);
	}

	/// <summary>
	/// Builds a HandScrollDataItem under parent, gives it a challenge lock and returns that lock's
	/// sprite, whose active state the facts read as the item's lock state.
	/// </summary>
	private static LandanoSprite ChallengeLock(string itemId, Transform parent)
	{
		GameObject go = new GameObject(itemId);
		go.transform.parent = parent;
		HandScrollDataItem item = go.AddComponent<HandScrollDataItem>();
		item.m_ItemId = itemId;
		StoreScenes.AddChallengeLock(item);
		return item.m_LockSpritesAndText.m_LockSprite;
	}

	[Fact]
	public void PacksUnlockWhenBoughtRestoredFreeUnsoldOrCoveredAndItemLocksFollow()
	{
		// Sweet is owned at the billing store before anything starts, but its effect only appears
		// once the store restores purchases on the second step.
		BillingStore.MarkBought("Sweet");
		GameObject root = new GameObject("Items");
		root.SetActive(false);
		ScrollDataItem gold = ScrollScenes.BuildColourData<LockableScrollData>(root.transform, new[] { "Gold" }).GetComponentInChildren<ScrollDataItem>(true);
		LandanoSprite silverLock = ChallengeLock("Silver", root.transform);
		LandanoSprite purpleLock = ChallengeLock("PurpleGlitter", root.transform);
		root.SetActive(true);
		EngineHost.Step();

		GameObject goldLock = gold.m_ToBeDisplayed.transform.GetChild(0).gameObject;
		Assert.Equal("LockSweet", goldLock.GetComponent<LandanoSprite>().SpriteName);
		Assert.True(goldLock.activeSelf && silverLock.gameObject.activeSelf && purpleLock.gameObject.activeSelf);
		Assert.Equal("LockBigSweet", silverLock.SpriteName);
		// DEFAULT_PACK and Smile already count as unlocked. UnlockAll, Cute and PurpleGlitter stay
		// locked until the restore.
		Assert.True(CustomLockableItem.IsPackUnlocked("DEFAULT_PACK") && CustomLockableItem.IsPackUnlocked("Smile"));
		Assert.False(CustomLockableItem.IsPackUnlocked("UnlockAll") || CustomLockableItem.IsPackUnlocked("Cute") || CustomLockableItem.IsItemUnlocked("PurpleGlitter"));

		// The store starts and restores what the account owns.
		EngineHost.Step();
		Assert.True(CustomLockableItem.IsItemUnlocked("PurpleGlitter"));
		Assert.False(purpleLock.gameObject.activeSelf);
		Assert.True(goldLock.activeSelf);

		// UnlockAll covers the other packs: the Gold and Silver locks hide, and Cute passes the
		// pack check even though the store does not report Cute itself as bought.
		Buy("UnlockAll");
		Assert.False(goldLock.activeSelf || silverLock.gameObject.activeSelf);
		Assert.True(CustomLockableItem.IsPackUnlocked("Cute") && !InAppStore.Instance.IsProductUnlocked("Cute"));
	}

	[Fact]
	public void LockableActionUIButtonShowsItsLockAndLeadsToTheStore()
	{
		// While Gold is locked, the PremiumLock child shows and firing the button opens STORE
		// instead of the button's own action.
		LockableActionUIButton button = StartFlow().GetComponentInChildren<LockableActionUIButton>();
		GameObject buttonLock = button.transform.Find("PremiumLock").gameObject;
		Assert.True(buttonLock.activeSelf);
		button.OnButtonFire();
		Assert.Equal("STORE", FlowManager.Instance.CurrentView.Key);
		Buy("UnlockAll");
		Assert.False(buttonLock.activeSelf);
		button.OnButtonFire();
		Assert.Equal("SETTINGS", FlowManager.Instance.CurrentView.Key);
	}

	[Fact]
	public void LockableScrollDataDropsSortsAndHidesTheHighlightedCap()
	{
		LockableScrollData data = ScrollScenes.BuildColourData<LockableScrollData>(null, new[] { "Red", "Gold", "GrayGlitter", "PurpleGlitter", "Purple", "GreenGlitter" });
		// With deletion on, GrayGlitter is the one item missing from every ordering below.
		data.m_DeleteLockedItems = true;
		EngineHost.Step();
		// Sets the sorting, rebuilds the list and returns the item ids in their new order.
		Func<LockableScrollData.eSorting, string[]> order = sorting =>
		{
			data.m_Sorting = sorting;
			data.FeedComponentList();
			return data.m_ComponentList.Select(item => item.m_ItemId).ToArray();
		};
		// GreenGlitter's pack is not sold, so open, and ranks after the default pack.
		Assert.Equal(new[] { "Purple", "Red", "GreenGlitter", "Gold", "PurpleGlitter" }, order(LockableScrollData.eSorting.UNLOCKED_FIRST_BY_PACK));
		// Here the unlocked items come by name, so GreenGlitter leads, and only the locked Gold
		// and PurpleGlitter keep pack order.
		Assert.Equal(new[] { "GreenGlitter", "Purple", "Red", "Gold", "PurpleGlitter" }, order(LockableScrollData.eSorting.UNLOCKED_FIRST_LOCKED_ONLY_BY_PACK));
		Assert.Equal(new[] { "Gold", "GreenGlitter", "Purple", "PurpleGlitter", "Red" }, order(LockableScrollData.eSorting.BY_NAME));

		// Highlighting Red hides only its bottle cap; in BY_NAME order Red is last, hence the
		// single trailing false.
		data.HighlightItem("Red");
		Assert.Equal(new[] { true, true, true, true, false }, data.m_ComponentList.Select(item => ((ColorScrollDataItem)item).m_BottleCap.gameObject.activeSelf));

		EngineHost.Step();
		// In MATCH_THIS mode the locked Gold and PurpleGlitter are dropped as well, leaving the
		// three unlocked items.
		PersistantObjectManager.Instance.GameMode = GameEnums.eActivityId.MATCH_THIS;
		Assert.Equal(new[] { "Purple", "Red", "GreenGlitter" }, order(LockableScrollData.eSorting.UNLOCKED_FIRST_BY_PACK));
	}

	[Fact]
	public void AgeGateClosesWithItsResultAndRunsSucceededOnlyOnARightAnswer()
	{
		// The gate writes its outcome into the BASE view's parameters: ACTION and RESULT, the view
		// it came FROM, and any PARAMETER passed with the action.
		ParametersView view = StartFlow();
		int succeeded = 0;
		AgeGateBuilder builder = new AgeGateBuilder();
		builder.Succeeded += () => succeeded++;
		// Asking for the leaving message shows m_LeavingMessage, whereas the gate opened through
		// GO_TO_AGE_GATE below shows none.
		builder.ShowLeavingAgeGate = true;
		builder.ShowAgeGate();
		AgeGate gate = (AgeGate)FlowManager.Instance.CurrentView;
		Assert.Equal("AGE_GATE_POPUP", gate.Key);
		Assert.StartsWith("Grown-ups only: type the answer to ", gate.m_Question.text);
		Assert.True(gate.m_LeavingMessage.activeSelf);
		// A wrong answer closes the gate as FAILED and does not raise Succeeded.
		gate.Answer("1");
		Assert.Equal(new object[] { "FAILED", AgeGate.eResult.FAILED, 0 }, new[] { view.Parameters["ACTION"], view.Parameters["RESULT"], succeeded });
		builder.ShowAgeGate();
		AnswerAgeGate(true);
		Assert.Equal(1, succeeded);

		Assert.False(Open<AgeGate>("GO_TO_AGE_GATE").m_LeavingMessage.activeSelf);
		FlowManager.Instance.TriggerAction("CLOSE");
		// The PARAMETER value 7 passes through the gate and comes back in the view's parameters.
		// Succeeded stays at 1 because the builder did not open this gate.
		FlowManager.Instance.TriggerAction("GO_TO_AGE_GATE", new Dictionary<string, object> { { "PARAMETER", 7 } });
		AnswerAgeGate(true);
		Assert.Equal(new object[] { "AGE_GATE_POPUP", "SUCCESS", AgeGate.eResult.SUCCESS, 7, 1 },
			new[] { view.Parameters["FROM"], view.Parameters["ACTION"], view.Parameters["RESULT"], view.Parameters["PARAMETER"], succeeded });
	}

	[Fact]
	public void StoreViewLogsWhereItCameFromGatesItsBuyButtonAndClosesWhenTheGateFails()
	{
		StartFlow();
		// Opening the store logs a StoreEntry event that names BASE as the view it came from.
		StoreBuyButton buy = Open<CustomStoreView>("GO_TO_STORE").GetComponentInChildren<StoreBuyButton>();
		Assert.Contains(AnalyticsService.Events, e => e.Name == "StoreEntry" && e.Parameters["FromView"] == "BASE");
		Assert.True(buy.IsAgeGateEnabled);
		// The gated buy opens the age gate first, so no "[store]" line appears until the gate is
		// answered.
		buy.OnButtonFire();
		Assert.DoesNotContain("[store]", m_Output.ToString());
		AnswerAgeGate(true);
		// Nothing was marked paid, so the buy reports "not paid" and the store stays open.
		Assert.Contains("[store] buy UnlockAll: not paid", m_Output.ToString());
		Assert.Equal("STORE", FlowManager.Instance.CurrentView.Key);

		// Closing the gate with its close button counts as a failed gate, which also closes the
		// store back to BASE.
		buy.OnButtonFire();
		EngineHost.Step();
		((AgeGate)FlowManager.Instance.CurrentView).m_CloseButton.OnButtonFire();
		Assert.Equal("BASE", FlowManager.Instance.CurrentView.Key);

		// Reached from SETTINGS, the store's buy button is not gated.
		FlowManager.Instance.TriggerAction("GO_TO_SETTINGS");
		Assert.False(Open<CustomStoreView>("GO_TO_STORE").GetComponentInChildren<StoreBuyButton>().IsAgeGateEnabled);
	}

	[Fact]
	public void CustomStoreViewTitlesWelcomesOnceAndClosesOnFocusAfterAPurchase()
	{
		StartFlow();
		FlowManager.Instance.TriggerAction("GO_TO_SETTINGS");
		CustomStoreView store = Open<CustomStoreView>("GO_TO_STORE");
		Assert.Equal("Unlock everything and remove ads", store.transform.Find("Title").GetComponent<TextMesh>().text);
		// The first visit plays Store_Welcome02. The output is then cleared so the second visit
		// can be checked alone, and that visit plays only Store_Welcome01.
		EngineHost.Run(2f);
		Assert.Contains("[audio] play Store_Welcome02", m_Output.ToString());
		FlowManager.Instance.TriggerAction("CLOSE");
		m_Output.GetStringBuilder().Clear();
		store = Open<CustomStoreView>("GO_TO_STORE");
		EngineHost.Run(2f);
		Assert.Contains("[audio] play Store_Welcome01", m_Output.ToString());
		Assert.DoesNotContain("Store_Welcome02", m_Output.ToString());

		// A popup over the store gives it the focus back as it closes.
		Action popup = () => { Open<View>("GO_TO_AGE_GATE"); FlowManager.Instance.TriggerAction("CLOSE"); };
		popup();
		Assert.Same(store, FlowManager.Instance.CurrentView);
		// Once UnlockAll is paid, the buy succeeds and turns ads off, but the store stays open
		// until focus next returns to it, when it closes to SETTINGS.
		BillingStore.MarkBought("UnlockAll");
		store.GetComponentInChildren<StoreBuyButton>().OnButtonFire();
		Assert.Same(store, FlowManager.Instance.CurrentView);
		Assert.False(UserPreferences.AdvertisementsEnabled);
		popup();
		Assert.Equal("SETTINGS", FlowManager.Instance.CurrentView.Key);
	}

	[Fact]
	public void CustomPackControllerLogsTheBuyShowsTheFullPriceTagAndPlaysTheSuccessSoundLater()
	{
		StartFlow();
		FlowManager.Instance.TriggerAction("GO_TO_SETTINGS");
		// Opens the store, reads whether the full price tag shows, then closes the store again.
		Func<bool> tagShows = () =>
		{
			bool shows = Open<CustomStoreView>("GO_TO_STORE").GetComponentInChildren<CustomPackController>().m_FullPriceTag.activeSelf;
			FlowManager.Instance.TriggerAction("CLOSE");
			return shows;
		};
		Assert.True(tagShows());
		// The tag hides without a network connection, without a store country, and after UnlockAll
		// is bought.
		Application.internetReachability = NetworkReachability.NotReachable;
		Assert.False(tagShows());
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		BillingStore.Country = string.Empty;
		Assert.False(tagShows());
		BillingStore.Country = "US";

		// The banner logs IAP_StoreItem_Click for UnlockAll even when the buy is not paid.
		UIButton banner = Open<CustomStoreView>("GO_TO_STORE").GetComponentInChildren<CustomPackController>().m_StoreBannerPurchaseButton;
		banner.OnButtonFire();
		Assert.Contains(AnalyticsService.Events, e => e.Name == "IAP_StoreItem_Click" && e.Parameters["Pack"] == "UnlockAll");
		Assert.Contains("[store] buy UnlockAll: not paid", m_Output.ToString());
		BillingStore.MarkBought("UnlockAll");
		banner.OnButtonFire();
		// The success lines are delayed: they are absent after 0.9 s and present by 1.1 s.
		EngineHost.Run(0.9f);
		Assert.DoesNotContain("Store_PurchaseSuccessful", m_Output.ToString());
		EngineHost.Run(0.2f);
		Assert.Contains("[audio] play Store_PurchaseSuccessful", m_Output.ToString());
		Assert.Contains("[audio] play Store_PurchaseSucceeded", m_Output.ToString());
		FlowManager.Instance.TriggerAction("CLOSE");
		Assert.False(tagShows());
	}

	[Fact]
	public void InterstitialsBecomeSwrveEventsAndTheConfigTurnsIntoItsKeyValueLists()
	{
		// None of these three shows prints anything while ads are enabled, and ads cannot be
		// toggled yet. Once AdvertisementsEnabled is false, Launch prints interstitial_launch as
		// the only output.
		foreach (string place in new[] { "Launch", "Default", "Nowhere" })
		{
			AdvertisementHelper.ShowInterstitial(place);
		}
		Assert.False(AdvertisementHelper.CanToggleAdvertisement());
		UserPreferences.AdvertisementsEnabled = false;
		AdvertisementHelper.ShowInterstitial("Launch");
		Assert.Equal("[swrve] event interstitial_launch", m_Output.ToString().Trim());

		// ToList turns the active config into key-value pairs in the order checked here. Index 5
		// is Locations, which holds a single Default entry.
		List<KeyValuePair<string, object>> list = SwrveAdConfig.ToList(SwrveWrapper.Instance.ActiveConfig);
		Assert.Equal(new[] { "AlwaysShowLocations", "Enabled", "IgnoreFrequencies", "IntersitialsFirstRun", "InterstitialsTimeInterval", "Locations", "Parameters", "ShowAdsBeforeFreeLoop", "TimedLocations" },
			list.Select(pair => pair.Key));
		KeyValuePair<string, object> location = ((List<KeyValuePair<string, object>>)list[5].Value).Single();
		Assert.Equal("Default", location.Key);
		Assert.Equal("interstitial_default", ((List<KeyValuePair<string, object>>)location.Value).Single(pair => pair.Key == "Id").Value);

		// Written as JSON, the lists read back as the configuration.
		AdConfig.Entry read = AdConfig.Load(LandanoJson.jsonEncode(list, true));
		Assert.Equal("interstitial_default", read.Ads["Default"].ConvertTo<AdConfig.AdEntry>().Id);
	}
}
