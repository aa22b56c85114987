using System;
using System.Net;
using System.Net.Sockets;
using BackerService;
using UnityEngine;
using Xunit;

namespace Tests {
	public class HudAndBackerTests : SceneTest {
		const string Submit = "tap UI_UnlockBackerController EventProcessUserLogin";
		const string OpenForm = "tab activateBackerButton";

		/// <summary>
		/// Binding to port 0 lets the system choose a free loopback port; the listener is then
		/// stopped so that the caller can use that port.
		/// </summary>
		static int FreePort() {
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		/// <summary>
		/// The override is cleared in finally, so later tests reach the usual host even when an
		/// assertion here fails.
		/// </summary>
		string SignIn(int port) {
			Environment.SetEnvironmentVariable("WWW_HOST_OVERRIDE", "http://127.0.0.1:" + port);
			try {
				string screen = Start("wait 0.1", OpenForm, "type emailField viking@example.org", "type passwordField secret", Submit);
				// The submit button hides while the request is pending and returns once the error
				// shows. Polling allows up to 100 waits of 0.1 s.
				Assert.Null(Line(screen, "submitButton"));
				for (int i = 0; i < 100 && Line(screen, "errorMsg") == null; i++) screen = Run("wait 0.1");
				Assert.NotNull(Line(screen, "submitButton"));
				return screen;
			} finally {
				Environment.SetEnvironmentVariable("WWW_HOST_OVERRIDE", null);
			}
		}

		[Fact]
		public void J16_ChoosingATabMovesTheOthersAwayAndClosingDismissesTheCenterPanel() {
			string screen = Start("wait 0.1", Play, "tab diceTab", "wait 0.5");
			Assert.Equal("diceTab UIPanelTab \"DICE\" disabled on", Line(screen, "diceTab"));
			Assert.Equal("meleeTab UIPanelTab \"MELEE\" disabled", Line(screen, "meleeTab"));
			// The chosen tab stays at y 0 while the others move down to -300; closing the tab
			// brings them back to 0.
			Assert.Equal(-300, Find("meleeTab").transform.localPosition.y);
			Assert.Equal(0, Find("diceTab").transform.localPosition.y);
			Assert.NotNull(Line(screen, "crossButton"));
			Assert.Null(Line(screen, "tabGroupTitle"));

			screen = Run("tap diceController EventRollDistanceByDiceNumber", "tap UI_TabMenuHelper EventCloseActiveTab", "wait 0.5");
			Assert.Contains("centerPanelManager: none", screen);
			Assert.Null(Line(screen, "crossButton"));
			Assert.NotNull(Line(screen, "tabGroupTitle"));
			Assert.Equal("meleeTab UIPanelTab \"MELEE\"", Line(screen, "meleeTab"));
			Assert.Equal(0, Find("meleeTab").transform.localPosition.y);
			// Closing the tab takes the background overlay to alpha 0; pausing and resuming leaves
			// it at 0.75 after 0.6 s.
			Assert.EndsWith("alpha=0.00", Line(screen, "UI_BackgroundOverlay"));
			screen = Run("tap UI_GameHUDController EventPauseGame", "tap UI_pauseGameController EventUnPauseGame", "wait 0.6");
			Assert.EndsWith("alpha=0.75", Line(screen, "UI_BackgroundOverlay"));
		}

		[Fact]
		public void J17_ShipTypesStayLockedAndTheBackerPromoShows() {
			string screen = Start("wait 0.1", Play);
			foreach (string ship in new[] { "busse:BUSSE", "longship:LONGSHIP", "merchant:MERCHANT", "faering:FAERING" }) {
				string[] p = ship.Split(':');
				// Every ship tab is drawn at alpha 0.30 and has its collider turned off.
				Assert.Equal(p[0] + "Tab UIPanelTab \"" + p[1] + "\" disabled alpha=0.30", Line(screen, p[0] + "Tab"));
				Assert.False(Get<BoxCollider>(p[0] + "Tab").enabled);
			}
			Assert.Contains("centerPanelManager: 18 UI_ShowOverlay", screen);
			Assert.NotNull(Line(screen, "backerPromo"));
		}

		[Fact]
		public void J18_SignInIsRefusedByTheBackerServiceAndNothingUnlocks() {
			int port = FreePort();
			HttpListener service = BackerServiceStandIn.Start(port);
			string screen;
			try {
				screen = SignIn(port);
			} finally {
				service.Close();
			}
			Assert.Equal("errorMsg text \"[#FF0000]BACKER SIGN-IN IS NOT AVAILABLE IN THIS BUILD\"", Line(screen, "errorMsg"));
			// Typing in a field clears the error message.
			Assert.Null(Line(Run("type emailField x"), "errorMsg"));
			Assert.Contains("menuPanelManager: 1 backerPanel", screen);

			// Closing the menu empties both fields, and creating an account opens the service's
			// register page.
			screen = Run("tap UI_UnlockBackerController EventCloseBackerMenu", "tap UI_UnlockBackerController EventCreateUserAccount");
			Assert.Equal("emailField UITextField \"\"", Line(screen, "emailField"));
			Assert.Equal("passwordField UITextField \"\"", Line(screen, "passwordField"));
			Assert.Contains("OpenURL: https://www.backer-service.example/users/user.php?method=register", Output.ToString());
			Assert.Contains("menuPanelManager: 0 UI_menuHomeController", Run("tab backerBackTab"));
			// Sign-in failed, so the ship tabs stay disabled.
			Assert.Contains("busseTab UIPanelTab \"BUSSE\" disabled", Line(Run(Play), "busseTab"));
		}

		[Fact]
		public void SignInWithoutAReachableServiceShowsTheConnectionError() {
			// Nothing listens on the fresh port, so the request fails to connect.
			string screen = SignIn(FreePort());
			Assert.Equal("errorMsg text \"[#FF0000]ERROR CONNECTING TO SERVER\"", Line(screen, "errorMsg"));
		}

		[Fact]
		public void SignInWithAnEmptyPasswordAsksForBothAndSendsNothing() {
			string screen = Start("wait 0.1", OpenForm, "type emailField viking@example.org", Submit);
			Assert.Equal("errorMsg text \"[#FF0000]PLEASE ENTER A VALID\\nUSER EMAIL / PASSWORD\"", Line(screen, "errorMsg"));
			Assert.NotNull(Line(screen, "submitButton"));
			// An empty password stops the sign-in before any WWW request is sent.
			Assert.False(WWW.anyPending);
		}

		[Fact]
		public void J19_HeroButtonPulsesWhileShownAndFpsReadsSixtyInGreen() {
			string screen = Start("wait 0.1", Play, "wait 0.5");
			// While the HUD shows, the hero button's scale pulses away from 1; pausing resets it
			// to one.
			Assert.NotEqual(1f, Find("UI_HeroBtnPulse").transform.localScale.x);
			Assert.Equal("GyroCam guitext \"60.0 FPS\" RGBA(0.000, 1.000, 0.000, 1.000)", Line(screen, "GyroCam"));
			Run("tap UI_GameHUDController EventPauseGame", "wait 0.3");
			Assert.Equal(Vector3.one, Find("UI_HeroBtnPulse").transform.localScale);
		}

		[Theory]
		[InlineData(20, "\"20.0 FPS\" RGBA(1.000, 0.922, 0.016, 1.000)")]
		[InlineData(5, "\"5.0 FPS\" RGBA(1.000, 0.000, 0.000, 1.000)")]
		public void FpsColourFollowsTheFrameRate(int fps, string reading) {
			Start();
			// Runs fps frames of 1/fps seconds each, one second in all, so the readout shows that
			// rate. At 20 it is drawn in the second colour, and at 5 in red.
			for (int i = 0; i < fps; i++) PlayerLoop.RunFrame(1f / fps);
			Assert.Equal("GyroCam guitext " + reading, Line(Game.Screen(), "GyroCam"));
		}

		[Fact]
		public void FpsTurnsItselfOffWithoutAGUIText() {
			Start();
			// Without a GUIText, the FPS behaviour logs the error and disables itself.
			UnityEngine.Object.Destroy(Get<GUIText>("GyroCam"));
			Run("wait 0.1");
			Assert.False(Get<FPSHUD>("GyroCam").enabled);
			Assert.Contains("UtilityFramesPerSecond needs a GUIText component!", Output.ToString());
		}
	}
}
