// Stand-in for the backer sign-in service (the sign-in and licence service, which is not rebuilt).
// It ALWAYS refuses: it never answers with backer data, so nothing is ever unlocked.
using System;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace BackerService {
	public static class BackerServiceStandIn {
		public const string Refusal = "error=Backer sign-in is not available in this build";

		public static HttpListener Start (int port) {
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Task.Run(() => Serve(listener));
			return listener;
		}

		static void Serve (HttpListener listener) {
			while (listener.IsListening) {
				HttpListenerContext context;
				try {
					context = listener.GetContext();
				} catch (Exception) {
					return; // listener was stopped or closed
				}
				try {
					Handle(context);
				} catch (Exception) {
					// the client went away or the listener closed mid-answer
				}
			}
		}

		static void Handle (HttpListenerContext context) {
			string path = context.Request.Url.AbsolutePath;
			Console.WriteLine(context.Request.HttpMethod + " " + path);
			HttpListenerResponse response = context.Response;
			string body = "";
			if (path.EndsWith("/users/vh/appUserLogin.php")) {
				body = Refusal;
			} else if (path.EndsWith("/users/vh/updatebackerdata.php")) {
				body = "false";
			} else {
				response.StatusCode = 404;
			}
			byte[] bytes = Encoding.UTF8.GetBytes(body);
			response.ContentType = "text/plain";
			response.ContentLength64 = bytes.Length;
			response.OutputStream.Write(bytes, 0, bytes.Length);
			response.Close();
		}
	}

	public static class Program {
		public static int Main (string[] args) {
			string text = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("BACKER_SERVICE_PORT");
			int port = 8085;
			if (!string.IsNullOrEmpty(text) && !int.TryParse(text, out port)) {
				Console.Error.WriteLine("bad port: " + text);
				return 1;
			}
			HttpListener listener = BackerServiceStandIn.Start(port);
			Console.WriteLine("backer service stand-in listening on http://127.0.0.1:" + port + "/");
			ManualResetEvent done = new ManualResetEvent(false);
			Console.CancelKeyPress += (sender, e) => { e.Cancel = true; done.Set(); };
			Thread reader = new Thread(() => { while (Console.In.ReadLine() != null) { } done.Set(); });
			reader.IsBackground = true;
			reader.Start();
			done.WaitOne();
			listener.Close();
			return 0;
		}
	}
}
