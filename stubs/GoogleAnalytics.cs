// Stand-in for Google Analytics: a logged screen is printed.
using System;

public class GoogleAnalytics
{
	public static void LogScreen (string name) { Console.WriteLine ("analytics screen: " + name); }
}
