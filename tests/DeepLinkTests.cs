using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using Swrve;
using TelraTia.AgeGates;
using TelraTia.Swrve;
using TelraTia.Telemetry.Services;
using UnityEngine;
using Xunit;

/// <summary>
/// Deep links, the rate-this-app manager, Swrve's start and in-app messages, and web requests.
/// </summary>
public class DeepLinkTests : GameTest
{
	private const string EXAMPLE_URL = "[url] https://example.org";

	private string[] Urls()
	{
		return Printed().Where(l => l.StartsWith("[url]")).ToArray();
	}

	public DeepLinkTests()
	{
		GameHost.Boot();
	}

	private static View Current
	{
		get { return FlowManager.Instance.CurrentView; }
	}

	/// <summary>
	/// Opens the link, answers the age gate right when one is expected, and gives the view then current.
	/// </summary>
	private static View Follow(string uri, bool ageGate = false)
	{
		GameHost.OpenLink("landano://" + uri);
		if (ageGate)
		{
			// A gated link must show AGE_GATE_POPUP first. The step after a right answer lets the
			// gated action go ahead.
			Assert.Equal("AGE_GATE_POPUP", Current.Key);
			AnswerAgeGate(true);
			EngineHost.Step();
		}
		return Current;
	}

	[Fact]
	public void OpenUrlOpensOnlyWebAddressesAndWithTheAgeGateOnlyAfterARightAnswer()
	{
		// Only the first link opens a page. A non-web scheme, a missing host and an unknown
		// command are all dropped.
		Follow("OpenURL/https/example.org");
		Follow("OpenURL/ftp/example.org");
		Follow("OpenURL/https");
		Follow("Unknown/https/example.org");
		Assert.Equal(new[] { EXAMPLE_URL }, Urls());

		// A wrong answer opens nothing. A right answer opens the page, and extra path segments are
		// appended to the address.
		Follow("OpenUrlWithAgeGate/https/example.org");
		AnswerAgeGate(false);
		Assert.Single(Urls());
		Follow("OpenUrlWithAgeGate/https/example.org", true);
		Follow("OpenURL/https/example.org/a/b");
		Assert.Equal(new[] { EXAMPLE_URL, EXAMPLE_URL, EXAMPLE_URL + "/a/b" }, Urls());
	}

	[Fact]
	public void RateThisAppOpensTheRatingPageAfterTheAgeGateOnlyWhenAsked()
	{
		string rate = "[url] " + ConfigurationManager.Instance.GetStringValue("RateThisAppURL", string.Empty);
		// With true, the rating page waits for the age gate. With false, or with no argument, it
		// opens directly, and TriggerPopup then returns false.
		Follow("RateThisApp/true");
		Assert.Empty(Urls());
		AnswerAgeGate(true);
		Follow("RateThisApp/false");
		Follow("RateThisApp");
		Assert.Equal(new[] { rate, rate, rate }, Urls());
		Assert.False(RateThisAppManager.Instance.TriggerPopup());
	}

	[Fact]
	public void StoreLinksOpenTheStoreAndThePackAfterTheAgeGateWhenAsked()
	{
		foreach (string link in new[] { "TriggerAction/go_to_store", "OpenStore", "OpenStore/false", "TriggerAction/go_to_store/true", "OpenStore/true" })
		{
			Assert.Equal("STORE", Follow(link, link.EndsWith("true")).Key);
			FlowManager.Instance.TriggerAction(FlowManager.CLOSE_ACTION);
		}
		// m_Parameters is private, so it is read by reflection to check that the pack name reached
		// the store view as PACK_NAME.
		FieldInfo parameters = typeof(View).GetField("m_Parameters", BindingFlags.NonPublic | BindingFlags.Instance);
		foreach (string link in new[] { "OpenStoreToPack/blue_polish", "OpenStoreToPack/blue_polish/true" })
		{
			View store = Follow(link, link.EndsWith("true"));
			Assert.Equal("STORE", store.Key);
			Assert.Equal("blue_polish", ((Dictionary<string, object>)parameters.GetValue(store))["PACK_NAME"]);
			FlowManager.Instance.TriggerAction(FlowManager.CLOSE_ACTION);
		}
	}

	[Fact]
	public void SwrveMessagePausesTheGameUntilDismissedAndItsButtonOpensADeepLink()
	{
		SwrveSDK sdk = SwrveComponent.Instance.SDK;
		Assert.Equal(UserLocale.CountryCode, sdk.Country);
		Assert.Equal(SwrveTelemetryService.UserProperties, UserProperties.UserInfo);
		Assert.Equal(SystemInfo.deviceModel, sdk.UserAttributes["device_model"]);

		// Showing a message pauses the game and turns off touches. Dismissing it restores both
		// without following the message's link.
		sdk.ShowMessage("promo", "landano://OpenURL/https/example.org");
		Assert.True(PauseManager.Instance.IsPaused);
		Assert.False(TouchManager.Instance.IsHandlingTouches);
		sdk.DismissMessage();
		Assert.False(PauseManager.Instance.IsPaused);
		Assert.True(TouchManager.Instance.IsHandlingTouches);
		Assert.Empty(Urls());

		sdk.ShowMessage("promo", "landano://OpenURL/https/example.org");
		// The custom button follows the link, which opens the page, and ends the pause.
		sdk.PressCustomButton();
		Assert.False(PauseManager.Instance.IsPaused);
		Assert.Equal(new[] { EXAMPLE_URL }, Urls());
	}

	[Fact]
	public void MakeWWWPostsTheDataWithTheHeadersToTheUrl()
	{
		// Binding to port 0 lets the system pick a free port. The port is released and then reused
		// for the HttpListener.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		using (HttpListener listener = new HttpListener())
		{
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			var received = listener.GetContextAsync();

			CrossPlatformUtils.MakeWWW("http://127.0.0.1:" + port + "/batch", Encoding.UTF8.GetBytes("{\"a\":1}"),
				new Dictionary<string, string>() { { "Content-Type", "application/json" }, { "X-Swrve-Test", "yes" } });

			// The wait is bounded at 10 s so that a request that never arrives fails the test
			// instead of hanging it.
			Assert.True(received.Wait(TimeSpan.FromSeconds(10)));
			HttpListenerRequest request = received.Result.Request;
			Assert.Equal("POST", request.HttpMethod);
			Assert.Equal("/batch", request.Url.AbsolutePath);
			Assert.Equal("application/json", request.ContentType);
			Assert.Equal("yes", request.Headers["X-Swrve-Test"]);
			Assert.Equal("{\"a\":1}", new StreamReader(request.InputStream).ReadToEnd());
			// Closing the response finishes the request so the client side is not left waiting.
			received.Result.Response.Close();
		}
	}
}
