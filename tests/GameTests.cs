/*
 * Plays the whole program through Host.Do as a user would, with one xUnit fact per behaviour, and
 * checks the printed text, what Host.Find sees, the game's static state and the saved prefs file.
 * Start makes each test a fresh launch. It puts every writable static field of the program back to
 * the value captured when the class was first used, writes the prefs file and sends console output
 * to this test's writer before calling Host.Start. Because that state is global, tests must not
 * run side by side, which the assembly attribute turns off. Time passes only through wait
 * commands, in frames of 0.02 s.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts the host as the program would and plays it with typed commands.
/// </summary>
public class GameTests
{
	StringWriter output = new StringWriter ();
	const float Lane = 2.689225f;

	// Collections start empty, so a new one stands for the first value.
	static object Copy (object value) { return value is Array a ? a.Clone () : value == null || value is string || value is ValueType ? value : Activator.CreateInstance (value.GetType ()); }

	/// <summary>
	/// Captured once, from every static field of the program that can be written. Constants and
	/// readonly fields are left out, as are fields of open generic types, whose values cannot be
	/// read.
	/// </summary>
	static readonly (FieldInfo, object)[] firstValues = typeof (Host).Assembly.GetTypes ().Where (t => !t.ContainsGenericParameters)
		.SelectMany (t => t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where (f => !f.IsLiteral && !f.IsInitOnly).Select (f => (f, Copy (f.GetValue (null)))).ToArray ();

	/// <summary>
	/// A new start of the program: every static back to its first value, and the given saved prefs
	/// (null keeps those of the last start).
	/// </summary>
	void Start (string prefs = "")
	{
		// A new copy each time, so no test changes a captured value. The PlayerPrefs cache goes
		// back to null here, which makes its next read load the file again.
		foreach (var (field, value) in firstValues) field.SetValue (null, Copy (value));
		// The default empty text means no saved values. Null keeps the file of the last start,
		// which is how the chooser test checks that a purchase was saved.
		if (prefs != null) File.WriteAllText ("playerprefs.txt", prefs);
		Console.SetOut (output);
		Host.Start ();
	}

	string Said (Action act)
	{
		int from = output.ToString ().Length;
		act ();
		return output.ToString ().Substring (from);
	}

	string Do (params string[] lines) { return Said (() => { foreach (var line in lines) Host.Do (line); }); }

	// Waits in steps of 0.1 s, for two minutes at most.
	void WaitUntil (Func<bool> done) { for (int i = 0; i < 1200 && !done (); i++) Do ("wait 0.1"); }

	// From the splash to a run on the bike; the bike must be owned.
	void Ride (int moto) { Do ("wait 2.5", "tap Button Play", "tap Moto " + moto); }
	// Moves the bike between the middle and right lanes, where it passes the cars of both.
	void BetweenLanes () { Do ("tilt 0.5", "wait 0.26", "tilt 0"); }

	static string Text (string name) { return Host.Find (name).GetComponent<UILabel> ().text; }
	static Transform Player { get { return Host.Find ("Player").transform; } }
	static GameObject[] Cars { get { return GameObject.all.Where (g => g.name.StartsWith ("Car ") && g.activeInHierarchy).ToArray (); } }

	[Fact]
	public void SplashSignsInAndFadesToStartAfterTwoSeconds ()
	{
		Start ();
		// At 1.9 s (95 frames) the splash is still up. Ten more frames pass two seconds, which
		// signs in and loads the start menu.
		Do ("wait 1.9");
		Assert.Equal ("0-Splash", Application.loadedLevelName);
		Assert.Contains ("signed in", Do ("wait 0.2"));
		Assert.Equal ("1-Start", Application.loadedLevelName);
		Assert.True (StartGameConfig.isLoginSuccess);
	}

	[Fact]
	public void StartMenuReadsSavedPrefsShowsBannerAndLogsScreen ()
	{
		// Saved prefs are lines of key=value, and bike 0 counts as owned without a key.
		Start ("BestScore=700\nScoreToBuyItem=1500\nBuyXe2=1\n");
		string said = Do ("wait 2.5");
		Assert.Equal (700, GameData.bestScore);
		Assert.Equal (1500, GameData.scoreToBuyItem);
		Assert.Equal (new[] { 1, 0, 1, 0, 0, 0 }, GameData.buyXe);
		Assert.Contains ("banner shown: AUTOMATIC BOTTOM", said);
		Assert.Contains ("analytics screen: Start Game Screen", said);
	}

	[Fact]
	public void QuitButtonAndBackKeyToggleTheConfirmBoardWhichQuits ()
	{
		Start ();
		// The first tap reaches the menu's Button Quit, which was created before the board's, and
		// the board then replaces the menu.
		Do ("wait 2.5", "tap Button Quit");
		Assert.Equal ("Quit the game?", Text ("Confirm Board"));
		Assert.Null (Host.Find ("Button Play"));
		// With the menu's button now hidden, this tap reaches the board's own Button Quit, which
		// closes the board again.
		Do ("tap Button Quit");
		Assert.Null (Host.Find ("Confirm Board"));
		Assert.NotNull (Host.Find ("Button Play"));
		Do ("key escape");
		Assert.NotNull (Host.Find ("Confirm Board"));
		Assert.Contains ("quit", Do ("tap QuitGame"));
	}

	[Fact]
	public void ShareButtonsOpenTheirAddresses ()
	{
		Start ();
		Do ("wait 2.5");
		Assert.Contains ("URL opened: https://www.facebook.com/sharer/", Do ("tap Facebook"));
		Assert.Contains ("URL opened: https://twitter.com/home?status=", Do ("tap Twitter"));
		Assert.Contains ("URL opened: https://plus.google.com/share?url=", Do ("tap Google"));
		Assert.Contains ("URL opened: market://details?id=", Do ("tap FeedBack"));
		Assert.Contains ("Pumpkin", Do ("tap Pumpkin"));
	}

	[Fact]
	public void LeaderboardAndAchievementsShowSigningInFirstWhereNotSignedIn ()
	{
		Start ();
		Do ("wait 2.5");
		Assert.Equal ("leaderboard shown:", Do ("tap Button High Score").Trim ());
		Assert.Contains ("achievements shown:", Do ("tap Challenge"));
		StartGameConfig.isLoginSuccess = false;
		Assert.Equal (new[] { "signed in", "leaderboard shown:" }, Do ("tap Button High Score").Trim ().Split (Environment.NewLine));
		Assert.True (StartGameConfig.isLoginSuccess);
	}

	[Fact]
	public void PlayLoadsTheChooserAndRemovesTheBanner ()
	{
		Start ();
		string said = Do ("wait 2.5", "tap Button Play");
		Assert.Contains ("banner removed", said);
		Assert.Equal ("2-Choose", Application.loadedLevelName);
	}

	[Fact]
	public void SoundtrackLivesOnAndComingBackLeavesOneCopy ()
	{
		Start ();
		Ride (0);
		Assert.NotNull (Host.Find ("Soundtrack"));
		// A straight run in the middle lane ends in a crash within 15 s, which brings up Retry.
		Do ("wait 15", "tap Retry");
		Assert.Equal ("2-Choose", Application.loadedLevelName);
		Assert.Single (GameObject.all, g => g.name == "Soundtrack");
	}

	[Fact]
	public void ChooserBuysWhatTheBalanceCoversKeepsItRidesOwnedBikesAndQuitsOnBackKey ()
	{
		Start ("ScoreToBuyItem=2500\n");
		Do ("wait 2.5", "tap Button Play", "tap Moto 5");
		Assert.Equal (0, GameData.buyXe [5]);
		Assert.Equal ("2500m", Text ("Balance"));
		// Bike 2 costs 2000, so 2500 − 2000 leaves 500, and an owned bike shows no price.
		Do ("tap Moto 2");
		Assert.Equal ("500m", Text ("Balance"));
		Assert.Equal ("", Text ("Price 2"));
		Assert.Contains ("quit", Do ("key escape"));

		// A new start that keeps the prefs file the purchase wrote.
		Start (null);
		Do ("wait 2.5", "tap Button Play");
		Assert.Equal (1, GameData.buyXe [2]);
		Assert.Equal ("500m", Text ("Balance"));
		Do ("tap Moto 2");
		Assert.Equal ("3-Play", Application.loadedLevelName);
		Assert.Equal (2, GameData.MOTO);
	}

	[Fact]
	public void RunRidesForwardSteeredByTiltWithTheCameraBehind ()
	{
		Start ();
		Ride (0);
		Do ("wait 1");
		// The bike starts at z 10, so the score is the whole metres ridden since then.
		Assert.Equal ((int)(Player.position.z - 10) + "m", Text ("Score"));
		Assert.Equal ("30 km/h", Text ("Speed"));
		Assert.Equal (Player.position.z - 20, Host.Find ("Camera Rig").transform.position.z, 3);
		Do ("tilt 0.5", "wait 0.2");
		// Tilt 0.5 gives 5 m/s sideways, and 10 frames of 0.02 s move the bike 1 m.
		Assert.Equal (1, Player.position.x, 3);
		Do ("tilt 1", "wait 1");
		// Tilt 1 would carry the bike 10 m in a second, but the clamp holds it at the outer lane.
		Assert.Equal (Lane, Player.position.x, 3);
	}

	[Fact]
	public void TrafficKeepsThreeCarsInCycledLanesAndEveryTwentiethPassGivesACharge ()
	{
		Start ("BuyXe1=1\n");
		Ride (1);
		Do ("wait 0.1");
		Assert.Equal (new[] { -Lane, 0, Lane }, Cars.Select (c => c.transform.position.x).OrderBy (x => x));
		// BetweenLanes tilts at 0.5 for 13 frames: 5 m/s × 0.26 s = 1.3 m. The 0.6-wide bike then
		// spans x 1.0 to 1.6, clear of the middle car's box (−0.8 to 0.8) and of the right car's
		// box (1.889 to 3.489).
		BetweenLanes ();
		int passes = 0;
		// A car that was on the road last frame and is inactive now has gone back to the pool,
		// which counts as a pass. The loop stops at 20 passes or at 200 s of level time.
		for (var active = Cars; passes < 20 && Time.timeSinceLevelLoad < 200; active = Cars) {
			Do ("wait 0.02");
			passes += active.Count (c => !c.activeSelf);
			Assert.Equal (passes % 20 + "/20", Text ("Skill Part"));
		}
		Assert.Equal ("x 6", Text ("Skill Count"));
		Assert.Equal ("SkillAnimate", Host.Find ("Skill").GetComponent<Animation> ().playing);
		Assert.False (PlayerController.isDead);
	}

	[Fact]
	public void CarClosingOnASlowerOneMatchesItsSpeed ()
	{
		Start ();
		Ride (0);
		Do ("wait 0.1");
		CarAI slow = Cars [0].GetComponent<CarAI> (), fast = Cars [1].GetComponent<CarAI> ();
		// Two cars share the left lane with the faster one 11 m behind. Closing at 10 m/s, they
		// would reach touching distance (4 m, a car's length) in 0.7 s unless the faster one
		// slows.
		slow.transform.position = new Vector3 (-Lane, 0.27f, Player.position.z + 60);
		fast.transform.position = new Vector3 (-Lane, 0.27f, Player.position.z + 49);
		slow.speed = 15;
		slow.rigidbody.velocity = new Vector3 (0, 0, 15);
		fast.speed = 25;
		fast.rigidbody.velocity = new Vector3 (0, 0, 25);
		Do ("wait 2");
		Assert.Equal (15, fast.rigidbody.velocity.z);
		Assert.True (slow.transform.position.z - fast.transform.position.z > 4);
		// Back from the pool with nothing ahead, it keeps its own speed.
		fast.gameObject.SetActive (false);
		fast.gameObject.SetActive (true);
		fast.transform.position = new Vector3 (-Lane, 0.27f, Player.position.z + 150);
		fast.speed = 25;
		fast.rigidbody.velocity = new Vector3 (0, 0, 25);
		Do ("wait 1");
		Assert.Equal (25, fast.rigidbody.velocity.z);
	}

	[Fact]
	public void RoadSegmentsMoveAheadAndEvery1200MetresANewGroupComesWithMoreSpeed ()
	{
		Start ();
		Ride (0);
		BetweenLanes ();
		Do ("wait 4");
		// Road 18 started at 0 and now starts at 3 × 113.82, after Roads 19 and 20.
		Assert.Equal (3 * 113.82f, Host.Find ("Road 18").transform.position.z, 2);
		// The speed rises by 5 each 1200 m: 35 after 1200 m and 40 after 2420 m.
		WaitUntil (() => Player.position.z > 1200);
		Assert.Equal ("35 km/h", Text ("Speed"));
		Assert.NotNull (Host.Find ("Road Middle"));
		Assert.NotNull (Host.Find ("Road 0"));
		WaitUntil (() => Player.position.z > 1700);
		Assert.Null (Host.Find ("Road 18"));
		WaitUntil (() => Player.position.z > 2420);
		Assert.Equal ("40 km/h", Text ("Speed"));
	}

	[Fact]
	public void ChangeCameraLowersTheViewWithFogAndRaisesItAgain ()
	{
		Start ();
		Ride (0);
		BetweenLanes ();
		var rig = Host.Find ("Camera Rig").transform;
		Do ("tap Change Camera", "wait 4");
		Assert.Equal (9.587339f, rig.position.y, 3);
		Assert.Equal (1, Host.Find ("Fog").GetComponent<UISprite> ().color.a);
		Do ("tap Change Camera", "wait 4");
		Assert.Equal (16.83401f, rig.position.y, 3);
		Assert.Null (Host.Find ("Fog"));
	}

	[Fact]
	public void PauseStopsTimeAndShowsTheBannerByButtonAndBackKey ()
	{
		Start ();
		Ride (0);
		Do ("wait 0.5");
		string said = Do ("tap Pause");
		float z = Player.position.z;
		Assert.Contains ("banner shown", said);
		Assert.Equal (0, Time.timeScale);
		Assert.False (Player.GetComponent<AudioSource> ().isPlaying);
		// With timeScale 0 the frames skip FixedUpdate and physics, so the bike stays where it is.
		Do ("wait 1");
		Assert.Equal (z, Player.position.z);
		Assert.Contains ("banner removed", Do ("tap Continue"));
		Assert.Equal (1, Time.timeScale);
		Assert.True (Player.GetComponent<AudioSource> ().isPlaying);
		Do ("key escape");
		Assert.Equal (0, Time.timeScale);
		Do ("key escape");
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void EachBikeShowsItsSkillIconAndCounterAndBike2ScoresThirtyPercentMore ()
	{
		// The expected sprite for each bike, 0 to 5. Bike 0 has no active Skill object, so the
		// lookup below gives null.
		var icons = new[] { null, "skillFly", "skillBonus", "skillPolice", "skillReborn", "skillHulk" };
		for (int moto = 0; moto < 6; moto++) {
			Start ("BuyXe1=1\nBuyXe2=1\nBuyXe3=1\nBuyXe4=1\nBuyXe5=1\n");
			Ride (moto);
			Assert.Equal (icons [moto], Host.Find ("Skill")?.GetComponent<UISprite> ().spriteName);
			// Bikes 0 and 2 show no counter; the others start a run with five charges.
			Assert.Equal (moto == 0 || moto == 2 ? null : "x 5", Host.Find ("Skill Count")?.GetComponent<UILabel> ().text);
			Do ("tap Skill", "wait 1");
			if (moto == 4) Assert.Equal ("x 5", Text ("Skill Count"));
			if (moto == 2) Assert.Equal ((int)((Player.position.z - 10) * 1.3f) + "m", Text ("Score"));
		}
	}

	[Fact]
	public void PoliceSkillClearsTheMiddleLaneWithSirenThenEnds ()
	{
		Start ("BuyXe3=1\n");
		Ride (3);
		Do ("tap Skill");
		Assert.Equal ("x 4", Text ("Skill Count"));
		Assert.NotNull (Host.Find ("Police Light"));
		Assert.True (Host.Find ("Gameplay").GetComponent<AudioSource> ().isPlaying);
		Do ("wait 3");
		Assert.All (Cars, c => Assert.True (Math.Abs (c.transform.position.x) >= 2.6f));
		Do ("wait 2.5");
		Assert.Null (Host.Find ("Police Light"));
		Assert.False (Host.Find ("Gameplay").GetComponent<AudioSource> ().isPlaying);
		Assert.False (PlayerController.isDead);
	}

	[Fact]
	public void HulkSkillThrowsTheHitCarUpAndTheBikeRidesOn ()
	{
		Start ("BuyXe5=1\n");
		Ride (5);
		Do ("wait 0.1");
		var car = Cars.Single (c => c.transform.position.x == 0);
		// Using the skill only once the car is less than 6 m ahead keeps the five-second hulk
		// skill on through the contact.
		WaitUntil (() => car.transform.position.z - Player.position.z < 6);
		Do ("tap Skill");
		WaitUntil (() => car.transform.position.y > 5);
		Assert.True (car.transform.position.y > 5);
		Do ("wait 1");
		Assert.False (PlayerController.isDead);
	}

	[Fact]
	public void CrashShakesTheCameraShowsTheEndScreenAndSavesBestAndBalance ()
	{
		Start ("BestScore=50\nScoreToBuyItem=100\n");
		Ride (0);
		var rig = Host.Find ("Camera Rig").transform;
		WaitUntil (() => PlayerController.isDead);
		int score = GameData.score;
		Assert.Null (Host.Find ("GuiInGame"));
		Assert.Equal (score + "m", Text ("End Score"));
		Assert.Equal (score + "m", Text ("Best Score"));
		var shaken = rig.position;
		Do ("wait 0.1");
		Assert.NotEqual (shaken, rig.position);
		Do ("wait 2");
		var still = rig.position;
		Do ("wait 0.5");
		Assert.Equal (still, rig.position);
		Assert.Contains ($"Game over - Score:{score}; Motor:0", output.ToString ());
		// The file holds the new best and the balance of 100 plus the run's score, with the keys
		// in the order the old file gave them.
		Assert.Equal ($"BestScore={score}\nScoreToBuyItem={score + 100}\n", File.ReadAllText ("playerprefs.txt"));
		Assert.Contains ($"YOUR_LEADERBOARD_ID {score}", Said (Social.ShowLeaderboardUI));
	}

	[Fact]
	public void EndOfRunSavesOnlyABetterBestAndReportsAchievementsPastTheirDistance ()
	{
		Start ("BestScore=100000\n");
		Ride (0);
		Do ("wait 15");
		Assert.StartsWith ("BestScore=100000\n", File.ReadAllText ("playerprefs.txt"));
		Assert.Equal ("100000m", Text ("Best Score"));
		Assert.Equal ("achievements shown:", Said (Social.ShowAchievementsUI).Trim ());
		GameData.bestScore = 0;
		// A score of 5500 passes both the 3000 m and the 5000 m marks.
		GameData.score = 5500;
		GameData.gameControl.EndGameStats ();
		Assert.Equal ("achievements shown: YOUR_ACHIEVEMENT_3000M_ID 100% YOUR_ACHIEVEMENT_5000M_ID 100%", Said (Social.ShowAchievementsUI).Trim ());
	}

	[Fact]
	public void RetryExitGameAndBackKeyAfterTheCrashGoToTheChooser ()
	{
		Start ();
		Ride (0);
		// Three ways out after a crash, each leading back to the chooser, where bike 0 starts the
		// next run.
		foreach (var leave in new[] { "tap Retry", "tap ExitGame", "key escape" }) {
			Do ("wait 15");
			Assert.True (PlayerController.isDead);
			Assert.Contains ("banner removed", Do (leave));
			Assert.Equal ("2-Choose", Application.loadedLevelName);
			Do ("tap Moto 0");
		}
	}
}
