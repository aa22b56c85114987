/*
 * Base class for scene tests: each test instance gets its own temporary preferences file, starts a
 * Host on it with a shared output writer, and then drives the game with text commands whose
 * resulting screen text is returned for assertions. Start must be called before Run, Find, Get or
 * Yaw, since they all go through Game. Dispose restores the console writer and deletes the
 * preferences file.
 */
using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests {
	/// <summary>Each test starts the game as example/ starts it, on a fresh preferences file.</summary>
	public abstract class SceneTest : IDisposable {
		readonly TextWriter console = Console.Out;
		/// <summary>
		/// xUnit builds a new instance for every test, so the Guid gives each test its own file,
		/// which Dispose deletes.
		/// </summary>
		readonly string prefs = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid() + ".prefs");
		protected const string Play = "tap UI_menuHomeController EventPlayGame";
		protected readonly StringWriter Output = new StringWriter();
		protected Host Game;

		protected string Start(params string[] commands) { return Start(false, commands); }

		protected string Start(bool deleteAllPrefs, params string[] commands) {
			Game = new Host(prefs, deleteAllPrefs, Output);
			return Run(commands);
		}

		protected string Run(params string[] commands) {
			foreach (string c in commands) Game.Execute(c);
			return Game.Screen();
		}

		protected GameObject Find(string name) { return Game.Scene.Find(name); }
		protected T Get<T>(string name) { return Find(name).GetComponent<T>(); }
		protected float Yaw(string name) { return Find(name).transform.eulerAngles.y; }

		/// <summary>The screen line of a shown control, or null.</summary>
		protected static string Line(string screen, string name) {
			// The trailing space stops a name from matching a longer name that begins with it; the
			// result is null when no line matches.
			return screen.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.StartsWith(name + " "));
		}

		protected static void SameAngle(float expected, float actual) {
			// Folds the difference into [-180, 180), so wrap-around counts as close: expected 350
			// and actual 10 give (340 + 540) % 360 - 180 = -20; expected 10 and actual 350 give
			// (-340 + 540) % 360 - 180 = 20.
			float d = ((expected - actual) % 360 + 540) % 360 - 180;
			Assert.True(Math.Abs(d) < 0.05f, "expected " + expected + " but was " + actual);
		}

		public void Dispose() {
			Console.SetOut(console);
			File.Delete(prefs);
		}
	}
}
