/*
 * Plays the jump game through Engine presses, releases and timed runs, and checks the state
 * machine, the power bar, the towers, scoring and the crash. The engine runs frames of 1/60 s, as
 * Run(25 / 60f) shows, and the bar moves 0.04 a frame. Tower finds a tower by its index among all
 * the engine's objects. Game boots, loads GameScene and lets it settle for half a second before
 * any input.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests {
	static GameObject Player { get { return GameObject.Find("Player"); } }
	static UISprite Bar { get { return GameObject.Find("Foreground").GetComponent<UISprite>(); } }
	static GameManager_Scripts Manager { get { return GameObject.Find("Scripts").GetComponent<GameManager_Scripts>(); } }
	static PlatformManager_Scripts Tower(int index) {
		return Engine.Objects.Select(o => o.GetComponent<PlatformManager_Scripts>()).First(b => b != null && b.MIndexTower == index);
	}

	static void Game() {
		StartTests.Boot();
		Program.Command("load GameScene");
		Engine.Run(0.5f);
	}

	/// <summary>
	/// The default 1.5 s after the release is enough for a short jump to land before the next one.
	/// </summary>
	static void Jump(float hold, float after = 1.5f) {
		Engine.Press();
		Engine.Run(hold);
		Engine.Release();
		Engine.Run(after);
	}

	[Fact]
	public void PressChargesHoldingFillsTheBarReleaseLaunches() {
		Game();
		Engine.Press();
		Assert.Equal(eGAME_STATE.eGAME_STATE_POW, Manager.MGameState);
		Engine.Run(0.1f);
		// Six frames at 0.04 each fill the bar to 0.24.
		Assert.Equal(0.24f, Bar.fillAmount, 3);
		Engine.Release();
		Engine.Run(0.1f);
		Assert.Equal(eGAME_STATE.eGAME_STATE_DOWN, Manager.MGameState);
		// The fill stays where it was at the release while the player flies.
		Assert.Equal(0.24f, Bar.fillAmount, 3);
	}

	[Fact]
	public void HeldBarRisesThenFalls() {
		Game();
		Engine.Press();
		Engine.Run(25 / 60f);
		Assert.Equal(1f, Bar.fillAmount, 3);
		Engine.Run(2 / 60f);
		// After reaching 1 at frame 25, the bar falls 0.04 a frame: 1 - 2 × 0.04 = 0.92.
		Assert.Equal(0.92f, Bar.fillAmount, 3);
	}

	[Fact]
	public void ProgressMapsTheFillInTwoRanges() {
		Game();
		ProgressBar_Scripts bar = Bar.GetComponent<ProgressBar_Scripts>();
		Bar.fillAmount = 0.2f;
		// Two fills, 0.2 and 0.5, map to 0.42 and 0.8, one in each range.
		Assert.Equal(0.42f, bar.GetProgress(), 3);
		Bar.fillAmount = 0.5f;
		Assert.Equal(0.8f, bar.GetProgress(), 3);
	}

	[Fact]
	public void BarShowsUnderThePlayerWhileChargingFadesAtLaunchResetsOnLanding() {
		Game();
		UIPanel panel = GameObject.Find("Bar").GetComponent<UIPanel>();
		float y = Player.transform.localPosition.y;
		Engine.Press();
		Engine.Run(0.1f);
		Assert.Equal(1f, panel.alpha);
		// The bar sits about 120 below the player while charging.
		Assert.InRange(panel.transform.localPosition.y, y - 121, y - 119);
		Engine.Release();
		Engine.Run(0.3f);
		Assert.Equal(0f, panel.alpha);
		Engine.Run(1.2f);
		Assert.Equal(0f, Bar.fillAmount);
	}

	[Fact]
	public void JumpChargesBobsSoundsFliesUpAndDownRotatingAndScrollsTheBackground() {
		Game();
		Engine.Press();
		Engine.Run(0.1f);
		Assert.Equal("gam_charge", Player.GetComponent<UISprite>().spriteName);
		Assert.NotEqual(1f, Player.transform.localScale.y);
		Engine.Release();
		Engine.Run(0.4f);
		Assert.True(StartTests.Logged("sound: jump_3"));
		Assert.Equal("gam_fly", Player.GetComponent<UISprite>().spriteName);
		float high = Player.transform.localPosition.y;
		Assert.True(high > 300);
		Assert.True(Player.transform.localEulerAngles.z < -10);
		float far = GameObject.Find("Background").GetComponent<UITexture>().uvRect.x;
		float near = GameObject.Find("City").GetComponent<UITexture>().uvRect.x;
		// The far background scrolls more than the city, and both move right in uv.
		Assert.True(far > 0 && near > 0 && far > near);
		Engine.Run(0.2f);
		Assert.True(Player.transform.localPosition.y < high);
	}

	[Fact]
	public void BuildingsMoveDuringAFlightSpawnTheNextTowerStopOnLandingAndHidePastTheEdge() {
		Game();
		Transform first = Tower(0).transform;
		Engine.Press();
		Engine.Run(0.1f);
		float power = Bar.GetComponent<ProgressBar_Scripts>().GetProgress();
		Engine.Release();
		Engine.Run(0.25f);
		float x = first.localPosition.x;
		Engine.Run(0.2f);
		// The first tower moves left at 1500 × power per second, so over 0.2 s it shifts by -300 ×
		// power, compared to the nearest whole unit.
		Assert.Equal(-1500 * power * 0.2f, first.localPosition.x - x, 0);
		Transform next = Tower(1).transform;
		// The next tower spawns at one of four heights, 50 apart.
		Assert.Contains(next.localPosition.y, new[] { 0f, 50f, 100f, 150f });
		Engine.Run(1f);
		x = next.localPosition.x;
		Engine.Run(0.5f);
		Assert.Equal(x, next.localPosition.x);
		Jump(0.1f);
		// The next jump carries the first tower past the edge, where it is deactivated.
		Assert.False(first.gameObject.activeSelf);
	}

	[Fact]
	public void LandingOnANewTowerScoresItsIndexAndTakesTheNextPress() {
		Game();
		Jump(0.1f);
		Assert.Equal(1, PlayerPrefs.GetInt("Score"));
		Assert.Equal("gam_stand", Player.GetComponent<UISprite>().spriteName);
		// After a landing the player rests 130 to 133 above the tower, the same offset as at the
		// start.
		Assert.InRange(Player.transform.localPosition.y - Tower(1).transform.localPosition.y, 130, 133);
		Jump(0.1f);
		Assert.Equal(2, PlayerPrefs.GetInt("Score"));
		Assert.Equal(2, PlayerPrefs.GetInt("HighScore"));
	}

	[Fact]
	public void ALandingOnTheWayUpKeepsThePlayerOnTheTower() {
		Game();
		Jump(0.1f, 0.3f);
		// The collision is sent 0.3 s after the release, while the player is still rising.
		Player.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = Tower(1).gameObject });
		Engine.Run(1f);
		Assert.InRange(Player.transform.localPosition.y - Tower(1).transform.localPosition.y, 130, 133);
	}

	[Fact]
	public void TouchingTheSameTowerAgainChangesNothing() {
		Game();
		Jump(0.1f);
		Engine.Press();
		Player.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = Tower(1).gameObject });
		// A second touch of the tower already landed on leaves the new charge in progress.
		Assert.Equal(eGAME_STATE.eGAME_STATE_POW, Manager.MGameState);
	}

	[Fact]
	public void HighScoreKeepsTheHighest() {
		Game();
		// Score follows the last call, while HighScore only ever rises.
		Manager.SetNumberTower(3);
		Manager.SetNumberTower(1);
		Assert.Equal(1, PlayerPrefs.GetInt("Score"));
		Assert.Equal(3, PlayerPrefs.GetInt("HighScore"));
	}

	[Fact]
	public void AMissFallsCrashesShakesShowsTheCrackStopsTheBuildingsAndIgnoresTouch() {
		Game();
		Jump(0.1f);
		Jump(0.1f);
		Jump(0.05f, 1f);
		// A 0.05 s hold on the third jump falls short, and the player ends at (0, -485, 0).
		Assert.Equal("(0, -485, 0)", Player.transform.localPosition.ToString());
		Assert.Equal("gam_down", Player.GetComponent<UISprite>().spriteName);
		Assert.True(StartTests.Logged("sound: jump_down"));
		// The shake moves the UI root off zero.
		Assert.NotEqual(0f, GameObject.Find("UI Root").transform.localPosition.y);
		Assert.True(GameObject.Find("Crack").activeSelf);
		float x = Tower(3).transform.localPosition.x;
		Jump(0.2f);
		Assert.Equal(x, Tower(3).transform.localPosition.x);
		Assert.Equal(eGAME_STATE.eGAME_STATE_FINISH, Manager.MGameState);
		// After the crash, presses neither move the towers nor change the score.
		Assert.Equal(2, PlayerPrefs.GetInt("Score"));
	}

	[Fact]
	public void AClickMovesTheObjectAlongItsPathInOneSecond() {
		StartTests.Boot();
		Program.Command("load PathTest");
		Engine.Press();
		Engine.Run(0.5f);
		Transform moved = GameObject.Find("PathObject").transform;
		Assert.NotEqual("(0, 0, 0)", moved.localPosition.ToString());
		Engine.Run(0.55f);
		// The path ends at the origin, reached after 1.05 s in all.
		Assert.Equal("(0, 0, 0)", moved.localPosition.ToString());
	}
}
