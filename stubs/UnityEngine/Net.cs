// Stand-in for the Unity 4 engine (namespace UnityEngine): WWW and WWWForm, a real HTTP POST of the
// form's fields. The setting WWW_HOST_OVERRIDE (for example http://127.0.0.1:8085) replaces the scheme
// and host of every address, so that a run here reaches a stand-in service on this machine.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine {
	public class WWWForm {
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	public class WWW {
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		static int pending;
		readonly Task<string[]> request;

		/// <summary>Host reading: whether a request is still on its way.</summary>
		public static bool anyPending { get { return Volatile.Read(ref pending) > 0; } }

		public WWW(string url, WWWForm form) {
			string host = Environment.GetEnvironmentVariable("WWW_HOST_OVERRIDE");
			if (!string.IsNullOrEmpty(host)) url = host.TrimEnd('/') + new Uri(url).PathAndQuery;
			Interlocked.Increment(ref pending);
			request = Post(url, form);
		}

		static async Task<string[]> Post(string url, WWWForm form) {
			try {
				HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				string body = await response.Content.ReadAsStringAsync();
				string error = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
				return new string[] { body, error };
			} catch (Exception e) {
				return new string[] { "", e.Message };
			} finally {
				Interlocked.Decrement(ref pending);
			}
		}

		public bool isDone { get { return request.IsCompleted; } }
		public string text { get { return isDone ? request.Result[0] : ""; } }
		public string error { get { return isDone ? request.Result[1] : null; } }
	}
}
