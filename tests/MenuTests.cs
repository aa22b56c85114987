/*
 * Checks the main menu flow through scripted device settings and taps. It covers the home screen
 * for a player who is not a backer, location and compass errors, starting and continuing a game
 * with its saved wind, pausing, the sound toggle kept in preferences, and the about page. A second
 * Start keeps the saved preferences, which is how the tests reach the continue prompt and the kept
 * settings.
 */
using UnityEngine;
using Xunit;

namespace Tests {
	public class MenuTests : SceneTest {
		[Fact]
		public void J1_StartShowsHomeForNonBackerAndPlayOnceLocationAndCompassAreOn() {
			string screen = Start("wait 0.1");
			Assert.Contains("menuPanelManager: 0 UI_menuHomeController", screen);
			Assert.NotNull(Line(screen, "activateBackerButton"));
			Assert.NotNull(Line(screen, "backerUnlockIcon"));
			Assert.Null(Line(screen, "welcomeMsg"));
			Assert.Null(Line(screen, "emailField"));
			Assert.Null(Line(screen, "moreGamesButton"));
			Assert.False(Get<UIButton>("moreGamesButton").controlIsEnabled);
			Assert.NotNull(Line(screen, "playButton"));
			Assert.Null(Line(screen, "locationCompassError"));
			// Starting the game stores the game version in preferences.
			Assert.Equal(10000, PlayerPrefs.GetInt("gameVersion"));
		}

		[Fact]
		public void J1_LocationOffWithoutCompassKeepsErrorAndPlayHidden() {
			// With location and compass off, the error stays up and Play never appears.
			string screen = Start("device location off", "device compass off", "wait 1");
			Assert.Contains("PLEASE ENSURE YOU HAVE\\nLOCATION SERVICES ENABLED", Line(screen, "locationCompassError"));
			Assert.Null(Line(screen, "playButton"));
		}

		[Theory]
		[InlineData("off")]
		[InlineData("fail")]
		[InlineData("timeout")]
		public void J10_LocationServiceThatIsOffFailsOrTimesOutDisablesTheWind(string location) {
			// Waiting 21 s lets the location start end as off, failed or timed out before Play is
			// tapped.
			Start("device location " + location, "wait 21", Play);
			string screen = Run("tap windController EventHideWind");
			Assert.Equal("windTab UIPanelTab \"WIND\" disabled alpha=0.34", Line(screen, "windTab"));
			Assert.False(Get<BoxCollider>("windTab").enabled);
			// The wind tab is dimmed and its collider is off, yet the wind pointer stays active.
			Assert.True(Find("windPointer").activeSelf);
		}

		[Fact]
		public void J2_PlayStartsARandomWindThatASecondStartContinues() {
			string screen = Start("wait 0.1", Play);
			Assert.Contains("menuPanelManager: 4 UI_GameHUDController", screen);
			Assert.True(Find("windIndicatorPlane").renderer.enabled);
			// The random wind is saved in preferences, and the pointer's yaw must match it.
			float saved = PlayerPrefs.GetFloat("savedWindDirection");
			SameAngle(saved, Yaw("windPointer"));

			// With a saved game, the second Start shows the continue prompt and hides the wind
			// plane until the game is loaded with the same direction.
			screen = Start("wait 0.1", Play);
			Assert.Contains("menuPanelManager: 3 UI_ContinuePrompt", screen);
			Assert.False(Find("windIndicatorPlane").renderer.enabled);
			screen = Run("tap UI_ContinuePrompt EventLoadGame");
			Assert.Contains("menuPanelManager: 4 UI_GameHUDController", screen);
			SameAngle(saved, Yaw("windPointer"));
		}

		[Fact]
		public void J2_NewGameFromTheContinuePromptStartsANewWind() {
			Start("wait 0.1", Play);
			float saved = PlayerPrefs.GetFloat("savedWindDirection");
			string screen = Start("wait 0.1", Play, "tap UI_ContinuePrompt EventNewGame");
			Assert.Contains("menuPanelManager: 4 UI_GameHUDController", screen);
			// A new game rolls a new direction, saves it and turns the pointer to it.
			Assert.NotEqual(saved, PlayerPrefs.GetFloat("savedWindDirection"));
			SameAngle(PlayerPrefs.GetFloat("savedWindDirection"), Yaw("windPointer"));
		}

		[Fact]
		public void J3_PauseResumeAndHome() {
			Start("wait 0.1", Play, "tab diceTab");
			Assert.Contains("menuPanelManager: 5 UI_pauseGameController", Run("tap UI_GameHUDController EventPauseGame"));
			Assert.Contains("menuPanelManager: 4 UI_GameHUDController", Run("tap UI_pauseGameController EventUnPauseGame"));
			string screen = Run("tap UI_GameHUDController EventPauseGame", "tap UI_pauseGameController EventHomeButton");
			// Going home resets the dice tab, hides the wind, ends the game and leaves the time
			// scale at 1.
			Assert.Contains("menuPanelManager: 0 UI_menuHomeController", screen);
			Assert.False(Get<UIPanelTab>("diceTab").Value);
			Assert.False(Find("windIndicatorPlane").renderer.enabled);
			Assert.False(Game.Scene.Find("levelController").GetComponent<levelController>().gameStarted);
			Assert.Equal(1, Time.timeScale);

			// Dispatching pause directly sets the time scale to 0, so the FPS readout stays the
			// same across a one-second wait.
			string readout = Line(Run("tap EventManager DispatchOnPauseGame"), "GyroCam");
			Assert.Equal(0, Time.timeScale);
			Assert.Equal(readout, Line(Run("wait 1"), "GyroCam"));
			Run("tap EventManager DispatchOnUnPauseGame");
			Assert.Equal(1, Time.timeScale);
		}

		[Fact]
		public void J4_SoundToggleIsKeptAcrossARestart() {
			string screen = Start("wait 0.1", Play, "tap UI_GameHUDController EventPauseGame");
			Assert.Contains("state=0", Line(screen, "soundToggle"));
			// Toggling mutes the listener. The choice is read back after a restart, and toggling
			// again stores 1 under sound.
			screen = Run("tap UI_SoundController EventToggleSound");
			Assert.Equal(0, AudioListener.volume);
			Assert.Contains("state=1", Line(screen, "soundToggle"));

			screen = Start("wait 0.1", Play, "tap UI_ContinuePrompt EventLoadGame", "tap UI_GameHUDController EventPauseGame");
			Assert.Contains("state=1", Line(screen, "soundToggle"));
			Assert.Equal(0, AudioListener.volume);
			screen = Run("tap UI_SoundController EventToggleSound");
			Assert.Equal(1, AudioListener.volume);
			Assert.Equal(1, PlayerPrefs.GetFloat("sound"));
			Assert.Contains("state=0", Line(screen, "soundToggle"));
		}

		[Fact]
		public void J5_AboutShowsTheVersionAndOpensItsAddresses() {
			string screen = Start("wait 0.1", "tab aboutTab");
			Assert.Equal("versionText text \"VERSION: 1.0.0\"", Line(screen, "versionText"));
			// The about page shows the version, and each of its buttons opens its own address.
			Run("tap UI_aboutMenuController EventLuanchFacebook", "tap UI_aboutMenuController EventBackerPortal");
			Assert.Contains("OpenURL: fb://profile/", Output.ToString());
			Assert.Contains("OpenURL: https://backers.example/users/portal/", Output.ToString());
		}
	}
}
