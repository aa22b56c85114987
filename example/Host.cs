// Plays Unity's part on the phone: loads a clean scene, runs the player loop at 60 frames a second,
// and turns typed commands into taps, drags, touches, typing, sensor readings and AR reports. `screen`
// and `show` print what the player would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;

namespace Example {
	public class Host {
		public const float FrameTime = 1f / 60f;
		readonly TextWriter output;
		public readonly GameScene Scene;

		public Host(string prefsFile, bool deleteAllPrefs, TextWriter output) {
			this.output = output;
			Console.SetOut(output);
			PlayerLoop.Reset();
			BehaviourComponentFactory.Instance = null;
			ResetStatics(typeof(gameController).Assembly);
			PlayerPrefs.UseFile(prefsFile);
			Scene = new GameScene(deleteAllPrefs);
		}

		static Dictionary<FieldInfo, object> firstValues;

		/// <summary>The game's singletons and static events outlive a scene in Unity: a new start puts back the values they had before the first.</summary>
		static void ResetStatics(Assembly game) {
			if (firstValues == null) {
				firstValues = new Dictionary<FieldInfo, object>();
				foreach (Type t in game.GetTypes()) {
					if (t.ContainsGenericParameters) continue;
					System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
						if (!f.IsLiteral && !f.IsInitOnly) firstValues[f] = f.GetValue(null);
					}
				}
			}
			foreach (KeyValuePair<FieldInfo, object> kv in firstValues) kv.Key.SetValue(null, kv.Value);
		}

		public void Run(TextReader input) {
			string line;
			while ((line = input.ReadLine()) != null) Execute(line);
			PlayerLoop.Quit();
		}

		public void Execute(string line) {
			string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) return;
			try {
				switch (w[0]) {
				case "wait": Wait(Number(w[1])); return;
				case "device": Device(w); return;
				case "screen": output.Write(Screen()); return;
				case "show": output.WriteLine(Show(w[1])); return;
				case "tap": if (w.Length == 2) Done(Control<UIButton>(w[1]).Deliver(POINTER_INFO.INPUT_EVENT.TAP, Vector3.zero), line); else Tap(w[1], w[2]); break;
				case "tab": Done(Control<UIPanelTab>(w[1]).Deliver(POINTER_INFO.INPUT_EVENT.TAP, Vector3.zero), line); break;
				case "drag": Done(Control<UISlider>(w[1]).Drag(Number(w[2])), line); break;
				case "touch": Done(Control<AutoSpriteControlBase>(w[1]).Deliver(POINTER_INFO.INPUT_EVENT.PRESS, new Vector3(Number(w[2]), Number(w[3]), 0)), line); break;
				case "type": Done(Control<UITextField>(w[1]).Type(string.Join(" ", w, 2, w.Length - 2)), line); break;
				case "track": TrackableBehaviour.Report(w[1], w[2] == "found" ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NOT_FOUND); break;
				default: output.WriteLine("unknown command: " + line); return;
				}
			} catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is NullReferenceException) {
				output.WriteLine("cannot do: " + line);
				return;
			}
			PlayerLoop.RunFrame(FrameTime);
		}

		static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		void Done(bool done, string line) {
			if (!done) output.WriteLine("not shown or disabled: " + line);
		}

		/// <summary>Frames of 1/60 s; while a web request is on its way, each frame also takes real time.</summary>
		public void Wait(float seconds) {
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames; i++) {
				if (WWW.anyPending) Thread.Sleep(10);
				PlayerLoop.RunFrame(FrameTime);
			}
		}

		void Device(string[] w) {
			switch (w[1]) {
			case "location":
				Input.location.isEnabledByUser = w[2] != "off";
				Input.location.startsAs = w[2] == "fail" ? LocationServiceStatus.Failed : w[2] == "timeout" ? LocationServiceStatus.Initializing : LocationServiceStatus.Running;
				break;
			case "compass": Input.compass.present = w[2] == "on"; break;
			case "heading": Input.compass.trueHeading = Number(w[2]); break;
			case "gyro": Input.gyro.attitude = new Quaternion(Number(w[2]), Number(w[3]), Number(w[4]), Number(w[5])); break;
			default: output.WriteLine("unknown device: " + w[1]); break;
			}
		}

		T Control<T>(string name) where T : MonoBehaviour {
			GameObject go = Scene.Find(name);
			T[] found = go == null ? new T[0] : go.GetComponentsInChildren<T>(true);
			return found.Length > 0 ? found[0] : null;
		}

		/// <summary>Through the buttons that call the method on that object; where no button on a shown panel does, the method is called as a button would.</summary>
		void Tap(string name, string method) {
			GameObject go = Scene.Find(name);
			if (go == null) {
				output.WriteLine("no object " + name);
				return;
			}
			List<UIButton> buttons = new List<UIButton>();
			foreach (GameObject root in Scene.Roots) {
				foreach (UIButton b in root.GetComponentsInChildren<UIButton>(true)) {
					if (b.scriptWithMethodToInvoke != null && b.scriptWithMethodToInvoke.gameObject == go && b.methodToInvoke == method && OnShownPanel(b.transform)) buttons.Add(b);
				}
			}
			foreach (UIButton b in buttons) if (b.Deliver(POINTER_INFO.INPUT_EVENT.TAP, Vector3.zero)) return;
			if (buttons.Count > 0) {
				output.WriteLine("not shown or disabled: tap " + name + " " + method);
				return;
			}
			foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true)) {
				MethodInfo m = mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				if (mb.gameObject != go || m == null) continue;
				try {
					m.Invoke(mb, null);
				} catch (TargetInvocationException e) {
					output.WriteLine("Exception: " + e.InnerException);
				}
				return;
			}
			output.WriteLine("no method " + method + " on " + name);
		}

		static bool OnShownPanel(Transform t) {
			for (; t != null; t = t.parent) if (t.GetComponent<UIPanelBase>() != null) return t.gameObject.activeInHierarchy;
			return true;
		}

		static string Quote(string text) { return " \"" + text.Replace("\n", "\\n") + "\""; }
		static string F(Vector3 v) { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", v.x, v.y, v.z); }

		/// <summary>The panel each manager shows, then every shown control under active objects.</summary>
		public string Screen() {
			StringBuilder sb = new StringBuilder();
			foreach (UIPanelManager m in Scene.Managers) {
				UIPanelBase p = m.CurrentPanel;
				sb.AppendLine(m.name + ": " + (p == null ? "none" : p.index + " " + p.name));
			}
			foreach (GameObject root in Scene.Roots) {
				foreach (Component c in root.GetComponentsInChildren<Component>(false)) {
					string line = Describe(c);
					if (line != null) sb.AppendLine("  " + c.name + line);
				}
			}
			return sb.ToString();
		}

		static string Describe(Component c) {
			GUIText gui = c as GUIText;
			if (gui != null) return gui.enabled ? " guitext" + Quote(gui.text) + " " + gui.material.color : null;
			SpriteText text = c as SpriteText;
			if (text != null) {
				bool isLabel = c.transform.parent != null && c.transform.parent.GetComponent<AutoSpriteControlBase>() != null;
				return isLabel || text.IsHidden() ? null : " text" + Quote(text.Text);
			}
			AutoSpriteControlBase control = c as AutoSpriteControlBase;
			if (control == null || control.IsHidden()) return null;
			StringBuilder sb = new StringBuilder(" " + control.GetType().Name);
			Transform label = c.transform.FindChild("label");
			if (label != null && !label.GetComponent<SpriteText>().IsHidden()) sb.Append(Quote(label.GetComponent<SpriteText>().Text));
			UITextField field = c as UITextField;
			if (field != null) sb.Append(Quote(field.Text));
			if (!control.controlIsEnabled) sb.Append(" disabled");
			if (control.color.a < 1) sb.Append(string.Format(CultureInfo.InvariantCulture, " alpha={0:F2}", control.color.a));
			UIStateToggleBtn toggle = c as UIStateToggleBtn;
			if (toggle != null) sb.Append(" state=" + toggle.StateNum);
			UIPanelTab tab = c as UIPanelTab;
			if (tab != null && tab.Value) sb.Append(" on");
			UISlider slider = c as UISlider;
			if (slider != null) sb.Append(string.Format(CultureInfo.InvariantCulture, " value={0:F2}", slider.Value));
			return sb.ToString();
		}

		public string Show(string name) {
			GameObject go = Scene.Find(name);
			if (go == null) return "no object " + name;
			Renderer r = go.renderer;
			return name + " active=" + go.activeInHierarchy + " position=" + F(go.transform.position) + " euler=" + F(go.transform.eulerAngles)
				+ " scale=" + F(go.transform.localScale) + " renderer=" + (r == null ? "none" : r.enabled ? "on" : "off");
		}
	}
}
