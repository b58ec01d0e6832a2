// Stand-in for the Mad Level Manager plug-in: its level select's pick, and the completions it keeps.
using System.Collections.Generic;

namespace MadLevelManager {

	public static class MadLevel {
		public enum Type { Level }
		public static string arguments;
		public static string currentLevelName;
		public static bool hasExtension; // none configured

		public static bool CanContinue() { return false; }
		public static void Continue() { }
		public static bool HasNextInGroup(Type type) { return false; }
		public static void LoadNextInGroup(Type type) { }
	}

	public static class MadLevelProfile {
		static readonly Dictionary<string, bool> completed = new();

		public static void SetCompleted(string level, bool done) { completed[level] = done; }
		public static bool IsCompleted(string level) { return completed.GetValueOrDefault(level); }
	}
}
