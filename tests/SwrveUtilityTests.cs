/*
 * Tests two Swrve helpers: CallbackTimer, advanced by calling Update after each 0.1 s engine step,
 * and CrossPlatformFile, checked with text and byte files under the persistent data path.
 */
using System.IO;
using Swrve;
using TelraTia.Swrve;
using UnityEngine;
using Xunit;

public class SwrveUtilityTests : GameTest
{
	[Fact]
	public void CallbackTimerCallsBackOnceAfterItsLength()
	{
		int calls = 0;
		var timer = new CallbackTimer(0.5f, () => calls++);
		timer.Start();
		// Four 0.1 s steps reach 0.4 s, short of 0.5 s, so there is no call yet. Ten more steps
		// pass 0.5 s, yet the callback still runs only once.
		for (int i = 0; i < 4; i++)
		{
			EngineHost.Step(0.1f);
			timer.Update();
		}
		Assert.Equal(0, calls);
		for (int i = 0; i < 10; i++)
		{
			EngineHost.Step(0.1f);
			timer.Update();
		}
		Assert.Equal(1, calls);
	}

	[Fact]
	public void CrossPlatformFileSavesReadsAndDeletes()
	{
		string textPath = Path.Combine(Application.persistentDataPath, "cache.json");
		string bytesPath = Path.Combine(Application.persistentDataPath, "cache.bin");
		Assert.False(CrossPlatformFile.Exists(textPath));

		CrossPlatformFile.SaveText(textPath, "{\"a\":1}");
		// The value 250 checks that a byte above 127 comes back unchanged.
		CrossPlatformFile.SaveBytes(bytesPath, new byte[] { 1, 2, 250 });

		Assert.True(CrossPlatformFile.Exists(textPath));
		Assert.Equal("{\"a\":1}", CrossPlatformFile.LoadText(textPath));
		Assert.Equal(new byte[] { 1, 2, 250 }, CrossPlatformFile.ReadAllBytes(bytesPath));
		CrossPlatformFile.Delete(textPath);
		Assert.False(CrossPlatformFile.Exists(textPath));
	}
}
