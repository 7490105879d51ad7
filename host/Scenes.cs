// The four scenes, built in code in place of Unity's scene files: objects, their scripts and the
// references between them.
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Sets activeSelf directly rather than through SetActive, so no Awake or OnEnable runs while a
	/// scene is being built; Engine.Load enables the new root objects afterwards.
	/// </summary>
	static GameObject Obj (string name, GameObject parent = null, bool active = true)
	{
		var g = new GameObject (name) { activeSelf = active };
		if (parent != null) g.transform.SetParent (parent.transform);
		return g;
	}

	static GameObject Button (string name, GameObject parent = null)
	{
		var g = Obj (name, parent);
		g.AddComponent<ButtonOnclickProcess> ();
		return g;
	}

	static UILabel Label (string name, GameObject parent = null) { return Obj (name, parent).AddComponent<UILabel> (); }

	/// <summary>
	/// Colliders here are axis-aligned boxes centred on the object's position, and a trigger
	/// reports only when a body leaves it.
	/// </summary>
	static void Box (GameObject g, float width, float height, float depth, bool trigger = false)
	{
		var box = g.AddComponent<Collider> ();
		box.size = new Vector3 (width, height, depth);
		box.isTrigger = trigger;
	}

	public static void Register ()
	{
		Engine.scenes ["0-Splash"] = () => Obj ("Splash").AddComponent<Splash> ().background = new Texture2D ();
		Engine.scenes ["1-Start"] = Start;
		Engine.scenes ["2-Choose"] = Choose;
		Engine.scenes ["3-Play"] = Play;
	}

	static void Start ()
	{
		var config = Obj ("Config").AddComponent<StartGameConfig> ();
		config.gameObject.tag = "Finish";
		config.buttonPlay = Button ("Button Play");
		config.buttonHighScore = Button ("Button High Score");
		config.buttonQuit = Button ("Button Quit");
		var facebook = Button ("Facebook");
		facebook.GetComponent<ButtonOnclickProcess> ().facebookUserInfoHandler = facebook.AddComponent<FacebookUserInfoHandler> ();
		foreach (var name in new[] { "Twitter", "Google", "Challenge", "FeedBack", "Pumpkin" }) Button (name);
		// The board starts hidden and holds its own QuitGame and a second Button Quit. Host.Find
		// returns the first active object with a name, so a tap reaches this second Button Quit
		// only while the top-level one is inactive.
		config.confirmBoard = Obj ("Confirm Board", null, false);
		config.confirmBoard.AddComponent<UILabel> ().text = "Quit the game?";
		Button ("QuitGame", config.confirmBoard);
		Button ("Button Quit", config.confirmBoard);
	}

	static void Choose ()
	{
		var balance = Label ("Balance");
		// Six bikes, numbered 0 to 5, all share the one balance label, and each owns a price label
		// as its child.
		for (byte i = 0; i < 6; i++) {
			var bike = Obj ("Moto " + i).AddComponent<ChooseMotoProcess> ();
			bike.moto = i;
			bike.labelBalance = balance;
			bike.labelPrice = Label ("Price " + i, bike.gameObject);
		}
		Obj ("Back Plugin").AddComponent<StartAppBackPlugin> ();
		var music = Obj ("Soundtrack");
		music.tag = "Soundtrack";
		music.AddComponent<Soundtrack> ();
		music.AddComponent<AudioSource> ();
	}

	static void Play ()
	{
		var player = Obj ("Player");
		player.tag = "Player";
		// The run starts at z 10, and PlayerController measures the score from here.
		player.transform.position = new Vector3 (0, 0, 10);
		player.AddComponent<PlayerController> ();
		player.AddComponent<SoundManager> ();
		player.AddComponent<AudioSource> ();
		// No ground box exists in this scene, so with gravity the bike would sink;
		// PlayerController sets only its x and z speed.
		player.AddComponent<Rigidbody> ().useGravity = false;
		Box (player, 0.6f, 1, 2);

		var rig = Obj ("Camera Rig");
		// The rig starts 30 behind the bike (z −20 against 10) at height 16.83401, and the camera
		// under it is pitched 31.97157 degrees about x.
		rig.transform.position = new Vector3 (0, 16.83401f, -20);
		rig.AddComponent<CameraScript> ().player = player.transform;
		Obj ("Main Camera", rig).transform.rotation = Quaternion.Euler (31.97157f, 0, 0);

		var game = Obj ("Gameplay");
		game.AddComponent<AudioSource> ();
		var control = game.AddComponent<GameplayController> ();
		// Labels and buttons hang under their panel, so turning a panel off hides them all from
		// Host.Find and from the frame loop.
		var hud = control.GuiInGame = Obj ("GuiInGame");
		control.labelScore = Label ("Score", hud);
		control.labelVelocity = Label ("Speed", hud);
		control.labelSkillPart = Label ("Skill Part", hud);
		control.labelSkillCount = Label ("Skill Count", hud);
		var skill = Button ("Skill", hud);
		control.skillIcon = skill.AddComponent<UISprite> ();
		control.skillIconAnim = skill.AddComponent<Animation> ();
		Button ("Pause", hud);
		Button ("Change Camera", hud);
		control.GuiEndGame = Obj ("GuiEndGame", null, false);
		control.labelScoreEndGame = Label ("End Score", control.GuiEndGame);
		control.labelBestScore = Label ("Best Score", control.GuiEndGame);
		Button ("Retry", control.GuiEndGame);
		Button ("ExitGame", control.GuiEndGame);
		control.GuiPauseGame = Obj ("GuiPauseGame", null, false);
		Button ("Continue", control.GuiPauseGame);
		control.policeLight = Obj ("Police Light", null, false);
		control.fog = Obj ("Fog", null, false);
		control.fog.AddComponent<UISprite> ().color = new Color (1, 1, 1, 0);
		control.fog.AddComponent<EnableFog> ();

		// Segments 18 to 20 start at z 0, 113.82 and 227.64; each has a trigger at its far end.
		var map = Obj ("Map").AddComponent<MapManager> ();
		map.mapMidle = Obj ("Road Middle", null, false);
		// There are twenty-one segments, 113.82 apart. Segment i starts at (i − 18) × 113.82, so
		// Road 0 is at −2048.76, and all of them start inactive.
		map.listMaps = new GameObject [21];
		for (int i = 0; i < 21; i++) {
			var road = map.listMaps [i] = Obj ("Road " + i, null, false);
			road.transform.position = new Vector3 (0, 0, (i - 18) * 113.82f);
			var end = Obj ("Road End", road);
			// The 2-deep end trigger spans local z 111.82 to 113.82, so the 2-long bike leaves it
			// once its centre is 1 m past the next segment's start.
			end.transform.localPosition = new Vector3 (0, 0, 112.82f);
			Box (end, 10, 10, 2, true);
			end.AddComponent<TriggerChangeMapPosition> ();
		}

		var traffic = Obj ("Traffic");
		for (int i = 0; i < 6; i++) {
			// A pool of six inactive cars; their tag is the one PlayerController ends the run on
			// when it touches it.
			var car = Obj ("Car " + i, traffic, false);
			car.tag = "ColliderDead";
			car.AddComponent<CarAI> ();
			car.AddComponent<Rigidbody> ();
			Box (car, 1.6f, 1.5f, 4);
		}
		traffic.AddComponent<CarAISpawner> ();
	}
}
