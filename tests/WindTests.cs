/*
 * Checks the wind features by driving the game with text commands and comparing the angle stored
 * under savedWindDirection in PlayerPrefs against the yaw of scene objects. The tests cover the
 * random wind test, hiding and restoring the indicator, setting the wind by touch, the five
 * animated streaks under WindsHolder, and the gyro camera with its compass arrow. Saved and
 * Streaks read state after each Run, and Plays gives a stopped clip one more frame before
 * deciding.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Tests {
	public class WindTests : SceneTest {
		/// <summary>
		/// Reads the same key the game writes, so a test can see whether a wind change was stored.
		/// </summary>
		static float Saved() { return PlayerPrefs.GetFloat("savedWindDirection"); }

		GameObject[] Streaks() {
			Transform holder = Find("WindsHolder").transform;
			return Enumerable.Range(0, holder.childCount).Select(i => holder.GetChild(i).gameObject).ToArray();
		}

		[Fact]
		public void J6_WindTestChangesTheWindAboutHalfTheTime() {
			Start("wait 0.1", Play);
			bool changed = false, kept = false;
			// Stops as soon as both outcomes have been seen; the 60-round cap keeps a run from
			// going on without end when one outcome never appears.
			for (int i = 0; i < 60 && !(changed && kept); i++) {
				float before = Saved();
				string screen = Run("tap windController EventTestWindChange", "wait 1.2");
				Assert.Contains("centerPanelManager: 13 UI_WindTestResultController", screen);
				// "NOT CHANGED" is tested first because it also ends with CHANGED", so the other
				// order would treat every result as a change.
				if (Line(screen, "windTestTitle").EndsWith("NOT CHANGED\"")) {
					kept = true;
					Assert.Equal(before, Saved());
				} else {
					changed = true;
					Assert.EndsWith("[#FEBF10]CHANGED\"", Line(screen, "windTestTitle"));
					Assert.NotEqual(before, Saved());
				}
				// In both outcomes the pointer must end up at the stored angle.
				SameAngle(Saved(), Yaw("windPointer"));
			}
			Assert.True(changed && kept);
		}

		[Fact]
		public void J7_HideChangeAndCloseTheWindIndicator() {
			Start("wait 0.1", Play, "tap windController EventHideWind");
			Assert.False(Find("windPointer").activeSelf);
			Assert.All(Streaks(), s => Assert.False(s.activeSelf));
			Run("tab diceTab", "tap UI_TabMenuHelper EventCloseActiveTab");
			Assert.True(Find("windPointer").activeSelf);
			Assert.All(Streaks(), s => Assert.True(s.activeSelf));

			float before = Saved();
			Assert.Contains("menuPanelManager: 6 UI_WindIndicator", Run("tab windTab"));
			Run("tap UI_WindIndicator EventChangeWindDirection", "wait 1.2");
			Assert.NotEqual(before, Saved());
			SameAngle(Saved(), Yaw("windPointer"));
			Assert.Contains("menuPanelManager: 4 UI_GameHUDController", Run("tap UI_WindIndicator EventCloseWindIndicator"));
			Assert.False(Find("windIndicatorPlane").renderer.enabled);

			// When the scene unloads, no static event keeps a handler of its objects.
			PlayerLoop.Reset();
			// Every static non-public field of EventManager must be null once the player loop
			// resets, which holds for event fields only when no handlers remain.
			Assert.All(typeof(EventManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic), e => Assert.Null(e.GetValue(null)));
		}

		[Fact]
		public void J8_ManualWindFollowsTheTouchAndIsConfirmed() {
			string screen = Start("wait 0.1", Play, "tab windTab");
			Assert.Null(Line(screen, "confirmWindButton"));
			Assert.False(Find("windGhost").activeSelf);
			screen = Run("touch touchArea 900 200");
			Assert.NotNull(Line(screen, "confirmWindButton"));
			Assert.True(Find("windGhost").activeSelf);
			float first = Yaw("windGhost");
			Run("touch touchArea 300 600");
			float second = Yaw("windGhost");
			// The second touch, at a different point, must turn the ghost by more than a degree.
			Assert.True(Mathf.Abs(first - second) > 1);

			screen = Run("tap UI_SetWindManual EventConfirmWindDirection", "wait 1.2");
			SameAngle(second, Yaw("windPointer"));
			SameAngle(second, Saved());
			Assert.Null(Line(screen, "confirmWindButton"));
			Assert.False(Find("windGhost").activeSelf);

			// A pending touch left unconfirmed must not leave the ghost or the confirm button
			// showing after the indicator closes and the tabs change.
			Run("touch touchArea 900 200", "tap UI_WindIndicator EventCloseWindIndicator", "tab diceTab", "tap UI_TabMenuHelper EventCloseActiveTab");
			Assert.False(Find("windGhost").activeSelf);
			Assert.False(Find("confirmWindButton").activeSelf);
		}

		[Fact]
		public void J9_FiveStreaksWithTheirOwnOffsetsAndTimingTurnWithTheWind() {
			Start("wait 0.1");
			GameObject[] streaks = Streaks();
			Assert.Equal(5, streaks.Length);
			Mesh[] meshes = streaks.Select(s => s.transform.FindChild("Wind001").GetComponent<SkinnedMeshRenderer>().sharedMesh).ToArray();
			Assert.Equal(5, meshes.Distinct().Count());
			// A different first UV height on each mesh shows that every streak has its own offset.
			Assert.Equal(5, meshes.Select(m => m.uv[0].y).Distinct().Count());
			float[] times = streaks.Select(s => s.animation["Take 001"].time).ToArray();
			// Strictly rising clip times show the five streaks start staggered, not in step.
			for (int i = 1; i < 5; i++) Assert.True(times[i] > times[i - 1]);

			Run(Play, "wait 3");
			Assert.All(streaks, s => Assert.True(Plays(s)));
			// The ring and the streak holder both face away from the stored wind, offset by 180
			// degrees.
			SameAngle(Saved() + 180, Yaw("windRing"));
			SameAngle(Saved() + 180, Yaw("WindsHolder"));
			Run("tap windController EventHideWind");
			Assert.False(Find("windRing").activeSelf);
			Run("tab diceTab", "tap UI_TabMenuHelper EventCloseActiveTab");
			Assert.True(Find("windRing").activeSelf);
			Assert.All(streaks, s => Assert.True(s.activeSelf && Plays(s)));
		}

		/// <summary>A clip that ends in a frame's animation step is restarted by the next frame's Update.</summary>
		bool Plays(GameObject streak) {
			if (!streak.animation.isPlaying) Run("wait 0.02");
			return streak.animation.isPlaying;
		}

		/// <summary>
		/// Compares squared distance, so the vectors must lie within 0.001 of each other.
		/// </summary>
		static bool Near(Vector3 a, Vector3 b) { return Vector3.Dot(a - b, a - b) < 1e-6f; }

		[Fact]
		public void J10_CameraFollowsTheGyroAroundTheOriginAndTheArrowFollowsHeading() {
			Start("device heading 0", "wait 0.1");
			Transform cam = Find("GyroCam").transform;
			// The camera sits 0.2 units behind its own forward direction, so it circles the origin
			// while facing it.
			Assert.True(Near(cam.position, cam.forward * -0.2f));
			Assert.True(Near(cam.forward, new Vector3(0, -1, 0)));
			float yaw = Yaw("compassArrow");
			Run("device heading 30", "wait 0.1");
			// The arrow turns against the heading: a heading of 30 lowers its yaw by 30.
			SameAngle(yaw - 30, Yaw("compassArrow"));

			Quaternion attitude = Quaternion.AngleAxis(50, Vector3.right);
			// Invariant culture keeps the decimal point a dot, whatever the machine's locale.
			Run(string.Format(System.Globalization.CultureInfo.InvariantCulture, "device gyro {0} {1} {2} {3}", attitude.x, attitude.y, attitude.z, attitude.w), "wait 0.1");
			// The quaternion (0, 0, 1, 0) is a half turn about z; the expected forward maps the
			// device attitude through it and then through the fixed Euler(90, 180, 0) turn.
			Vector3 expected = Quaternion.Euler(90, 180, 0) * attitude * new Quaternion(0, 0, 1, 0) * Vector3.forward;
			Assert.True(Near(cam.forward, expected));
			Assert.True(Near(cam.position, cam.forward * -0.2f));
		}
	}
}
