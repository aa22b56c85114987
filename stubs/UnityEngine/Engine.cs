// Stand-in for the Unity 4 engine (namespace UnityEngine): the player loop that the host calls once a
// frame, time, coroutines, the log and the application calls. Written from the game's calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	internal static partial class Scene {
		/// <summary>Runs a change to the hierarchy, then wakes or enables what it turned on and disables what it turned off.</summary>
		internal static void ChangeActivation(GameObject root, Action change) {
			List<GameObject> tree = root.Hierarchy();
			bool[] before = new bool[tree.Count];
			for (int i = 0; i < tree.Count; i++) before[i] = tree[i].activeInHierarchy;
			change();
			for (int i = 0; i < tree.Count; i++) {
				bool after = tree[i].activeInHierarchy;
				if (after == before[i]) continue;
				foreach (Component c in tree[i].components.ToArray()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.destroyed) continue;
					if (after) mb.Activate(); else mb.Deactivate();
				}
			}
		}
	}

	/// <summary>What the host calls: one frame, the quit, and a fresh scene. Unity itself plays this part on a phone.</summary>
	public static class PlayerLoop {
		internal static bool Runs(MonoBehaviour mb) {
			return !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		public static void RunFrame(float deltaTime) {
			Time.frameCount++;
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.realDeltaTime = deltaTime;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += deltaTime;
			List<MonoBehaviour> list = new List<MonoBehaviour>(Scene.behaviours);
			foreach (MonoBehaviour mb in list) {
				if (Runs(mb) && !mb.started) {
					mb.started = true;
					mb.SendMessage("Start");
				}
			}
			foreach (MonoBehaviour mb in list) if (Runs(mb) && mb.started) mb.SendMessage("Update");
			foreach (MonoBehaviour mb in list) {
				if (mb.destroyed || !mb.gameObject.activeInHierarchy) continue;
				foreach (Coroutine co in mb.coroutines.ToArray()) {
					if (mb.coroutines.Contains(co) && co.Ready()) co.Step(mb);
				}
			}
			foreach (GameObject go in Scene.objects.ToArray()) {
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components) {
					Animation a = c as Animation;
					if (a != null && a.enabled) a.Advance(Time.deltaTime);
				}
			}
			// OnGUI runs once a frame here, after Update, coroutines and animations, whereas Unity
			// calls it once for each GUI event, often several times in a frame.
			foreach (MonoBehaviour mb in list) if (Runs(mb) && mb.started) mb.SendMessage("OnGUI");
			Scene.behaviours.RemoveAll(b => b.destroyed);
		}

		public static void Quit() {
			foreach (MonoBehaviour mb in Scene.behaviours.ToArray()) if (Runs(mb)) mb.SendMessage("OnApplicationQuit");
		}

		/// <summary>Unloads the scene: every object goes, with OnDestroy, and the clock and the device start over.</summary>
		public static void Reset() {
			foreach (GameObject go in Scene.objects) {
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			foreach (MonoBehaviour mb in Scene.behaviours) mb.Destroyed();
			Scene.objects.Clear();
			Scene.behaviours.Clear();
			Time.frameCount = 0;
			Time.time = Time.deltaTime = Time.realDeltaTime = Time.realtimeSinceStartup = 0;
			Time.timeScale = 1;
			Input.Reset();
		}
	}

	public static class Time {
		/// <summary>Scaled by timeScale, as in Unity: 0 while paused.</summary>
		public static float deltaTime { get; internal set; }
		internal static float realDeltaTime;
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale = 1;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction {
		IEnumerator routine;
		internal string methodName;
		internal bool done;
		object waitingOn;
		float resumeAt;
		int steppedFrame;

		internal Coroutine(IEnumerator routine) { this.routine = routine; }

		internal void Step(MonoBehaviour owner) {
			steppedFrame = Time.frameCount;
			bool more;
			try {
				more = routine.MoveNext();
			} catch (Exception e) {
				Debug.LogException(e);
				more = false;
			}
			if (!more) {
				done = true;
				owner.coroutines.Remove(this);
				return;
			}
			waitingOn = routine.Current;
			WaitForSeconds wait = waitingOn as WaitForSeconds;
			if (wait != null) resumeAt = Time.time + wait.seconds;
		}

		internal bool Ready() {
			if (steppedFrame >= Time.frameCount) return false;
			if (waitingOn is WaitForSeconds) return Time.time >= resumeAt;
			Coroutine inner = waitingOn as Coroutine;
			if (inner != null) return inner.done;
			WWW www = waitingOn as WWW;
			if (www != null) return www.isDone;
			return true;
		}
	}

	public static class Debug {
		/// <summary>
		/// Writes to standard output, whereas Unity sends the message to its console and player
		/// log.
		/// </summary>
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
	}

	public static class Application {
		public static int targetFrameRate = -1;
		/// <summary>
		/// Only prints the address, whereas Unity opens it in the device's browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
	}
}
