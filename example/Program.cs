// The start: `dotnet run --project example` loads the game and reads one command a line from standard
// input (see README.md). Saved preferences go to the file named by PLAYERPREFS_FILE, else game.prefs in
// the current folder; --delete-prefs turns on deletePlayerPrefs.DeleteAll.
using System;

namespace Example {
	public static class Program {
		public static void Main(string[] args) {
			string prefs = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
			Host host = new Host(string.IsNullOrEmpty(prefs) ? "game.prefs" : prefs, Array.IndexOf(args, "--delete-prefs") >= 0, Console.Out);
			host.Run(Console.In);
		}
	}
}
