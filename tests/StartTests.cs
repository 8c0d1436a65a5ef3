/*
 * Tests of the splash screen, the background music and the start screen's ads, analytics, escape
 * and play. Boot sets the root flag, registers the scenes and loads the splash. Logged searches
 * every line of Debug.Logged for a substring. Tests run one at a time because the engine,
 * PlayerPrefs and the log are shared static state.
 */
using System.Linq;
using com.garvovan.checkrooted;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests {
	internal static void Boot(bool rooted = false) {
		// The flag is set before the splash loads, since the start scene chooses its ads from it.
		Root.Rooted = rooted;
		Scenes.Register();
		Program.Command("load " + Scenes.First);
	}

	internal static bool Logged(string text) { return Debug.Logged.Any(l => l.Contains(text)); }

	[Fact]
	public void SplashShowsThreeSecondsThenLoadsStartScene() {
		Boot();
		// One frame short of 3 s, the splash is still shown; the next Step switches scenes.
		Engine.Run(3 - 1 / 60f);
		Assert.Equal("Splash", Engine.Scene);
		Engine.Step();
		Assert.Equal("StartScene", Engine.Scene);
	}

	[Fact]
	public void MusicKeepsPlayingAcrossScenesAndNeverRepeatsATrack() {
		Boot();
		Engine.Run(3.2f);
		AudioSource audio = GameObject.Find("SoundBG").GetComponent<AudioSource>();
		Assert.True(audio.isPlaying);
		for (int i = 0; i < 20; i++) {
			AudioClip before = audio.clip;
			Program.Command("call SoundBG SoundBGNext");
			// Each skip must give a different clip from the one before, checked twenty times.
			Assert.NotEqual(before, audio.clip);
		}
	}

	[Theory]
	[InlineData(false, "DirectTap: icons 6, 10000, 'bottom'")]
	[InlineData(true, "GoogleMobileAds: banner YOUR_AD_UNIT_ID at Bottom")]
	public void StartScreenPicksTheAdsByTheRootCheckAndLogsTheScreen(bool rooted, string ad) {
		Boot(rooted);
		Engine.Run(4.5f);
		// Unrooted, DirectTap shows its icons twice within 4.5 s; rooted, it never does.
		Assert.Equal(rooted ? 0 : 2, Debug.Logged.Count(l => l.StartsWith("DirectTap: icons 6")));
		Assert.True(Logged(ad));
		Assert.True(Logged("GoogleAnalytics: screen Start Scene"));
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void EscapeShowsTheFinishScreenOrQuits(bool rooted) {
		Boot(rooted);
		Engine.Run(3.5f);
		Program.Command("escape");
		Assert.Equal(!rooted, Logged("DirectTap: finish screen"));
		// Escape quits only when rooted; otherwise it shows DirectTap's finish screen.
		Assert.Equal(rooted, Engine.quit);
	}

	[Theory]
	[InlineData(false, "DirectTap: icons dismissed")]
	[InlineData(true, "GoogleMobileAds: banner destroyed")]
	public void PlayDropsTheAdsAndLoadsTheGameScene(bool rooted, string dropped) {
		Boot(rooted);
		Engine.Run(3.5f);
		Program.Command("call StartSceneManager GotoGameScene");
		Assert.True(Logged(dropped));
		Assert.Equal("GameScene", Engine.Scene);
	}
}
