// Stand-in for the Unity 4 engine (namespace UnityEngine): the phone's sensors, camera, screen and
// saved preferences. There is no device here: the host sets the values that a phone would report.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {
	public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }

	public class LocationService {
		public bool isEnabledByUser { get; set; } = true;
		/// <summary>Host setting: the status that Start leads to (Initializing forever is a time-out).</summary>
		public LocationServiceStatus startsAs = LocationServiceStatus.Running;
		public LocationServiceStatus status { get; private set; }

		public void Start(float desiredAccuracyInMeters, float updateDistanceInMeters) {
			status = isEnabledByUser ? startsAs : LocationServiceStatus.Stopped;
		}
	}

	public class Compass {
		bool on;
		/// <summary>Host setting: whether the device has a compass at all.</summary>
		public bool present = true;
		public bool enabled { get { return on; } set { on = value && present; } }
		public float trueHeading { get; set; }
	}

	public class Gyroscope {
		public bool enabled { get; set; }
		public Quaternion attitude { get; set; } = Quaternion.identity;
		public Vector3 gravity { get; set; } = new Vector3(0, 0, -1);
	}

	public static class Input {
		public static LocationService location { get; private set; } = new LocationService();
		public static Compass compass { get; private set; } = new Compass();
		public static Gyroscope gyro { get; private set; } = new Gyroscope();

		internal static void Reset() {
			location = new LocationService();
			compass = new Compass();
			gyro = new Gyroscope();
		}
	}

	public static class Screen {
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static float dpi { get; set; } = 320;
	}

	public static class SystemInfo {
		public static string deviceModel { get { return "stand-in phone"; } }
	}

	public class Texture : Object { }

	public class WebCamTexture : Texture {
		/// <summary>Host setting: the angle that the device's camera reports.</summary>
		public static int deviceRotationAngle;
		public int requestedWidth { get; set; }
		public int requestedHeight { get; set; }
		public bool isPlaying { get; private set; }
		public int videoRotationAngle { get { return deviceRotationAngle; } }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	/// <summary>Kept in a text file, one "type key value" line a preference, so that they outlive the program.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, object> prefs = new Dictionary<string, object>();
		static string file;

		/// <summary>Host call: keep the preferences in this file, loading what it holds.</summary>
		public static void UseFile(string path) {
			file = path;
			prefs.Clear();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path)) {
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string key = Uri.UnescapeDataString(p[1]), val = Uri.UnescapeDataString(p[2]);
				if (p[0] == "i") prefs[key] = int.Parse(val, CultureInfo.InvariantCulture);
				else if (p[0] == "f") prefs[key] = float.Parse(val, CultureInfo.InvariantCulture);
				else prefs[key] = val;
			}
		}

		static void Save() {
			if (file == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in prefs) {
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string val = Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				lines.Add(type + "\t" + Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(val));
			}
			File.WriteAllLines(file, lines);
		}

		static T Get<T>(string key, T fallback) {
			object v;
			return prefs.TryGetValue(key, out v) && v is T ? (T)v : fallback;
		}

		static void Set(string key, object value) {
			prefs[key] = value;
			Save();
		}

		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static string GetString(string key) { return Get(key, ""); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }

		public static void DeleteAll() {
			prefs.Clear();
			Save();
		}
	}
}
