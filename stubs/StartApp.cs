// Stand-in for the StartApp ad service: it shows no ad, and writes one line of what was asked.
using System;

namespace StartApp {
	public static class StartAppWrapper {
		public static void showSplash() { Console.WriteLine("ad: splash"); }
	}
}
