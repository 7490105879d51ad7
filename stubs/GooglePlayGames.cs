// Stand-in for Google Play Games: there is no account service here, so the local user signs in
// at once; scores and achievement progress are kept in memory and shown by printing them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static bool DebugLogEnabled;
		Dictionary<string, long> scores = new Dictionary<string, long> ();
		Dictionary<string, double> progress = new Dictionary<string, double> ();

		public static void Activate () { Social.Active = new PlayGamesPlatform (); }

		public ILocalUser localUser { get { return this; } }

		public void Authenticate (Action<bool> callback)
		{
			Console.WriteLine ("signed in");
			callback (true);
		}

		public void ReportScore (long score, string board, Action<bool> callback)
		{
			if (!scores.TryGetValue (board, out long best) || score > best) scores [board] = score;
			callback (true);
		}

		public void ReportProgress (string achievement, double percent, Action<bool> callback)
		{
			progress [achievement] = percent;
			callback (true);
		}

		public void ShowLeaderboardUI () { Console.WriteLine ("leaderboard shown:" + string.Concat (scores.Select (p => " " + p.Key + " " + p.Value))); }
		public void ShowAchievementsUI () { Console.WriteLine ("achievements shown:" + string.Concat (progress.Select (p => " " + p.Key + " " + p.Value + "%"))); }
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation { }
	public class TurnBasedMatch { }
}
