/*
 * Builds the game's two scenes for the host: Register maps each scene name to a builder, which
 * Host.Load runs after clearing the previous scene's objects. Builders create objects through
 * Make, give them box colliders through Box, and set the components' fields directly. Objects
 * passed to Host.Prefab leave the scene's object list, so they serve only as templates and get no
 * Start or Update.
 */
using UnityEngine;

/// <summary>
/// The game's two scenes, as the engine would load them: each function makes a scene's objects.
/// Art is left out; each object is a box where it needs one.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Must run before Host.Load, which looks the scene up in a dictionary and throws for an
	/// unregistered name.
	/// </summary>
	public static void Register()
	{
		Host.Register("Splash", Splash);
		Host.Register("Game", Game);
	}

	public static void Splash()
	{
		SplashScreen splash = Make("SplashScreen", 0, 0).AddComponent<SplashScreen>();
		splash.splashIxdeza = Make("SplashLogo1", 0, 0);
		splash.splashIxdeza.AddComponent<Animation>();
		splash.splashGits = Make("SplashLogo2", 0, 0);
	}

	public static void Game()
	{
		// Camera.main finds the camera through this tag.
		Make("Main Camera", 0, 5, null, "MainCamera").AddComponent<Camera>();
		Make("GameManager", 0, 0).AddComponent<GameManager>();
		Make("TouchManager", 0, 0).AddComponent<TouchManager>();

		GameObject playerObject = Box(Make("Player", 0, -2.4f, null, "Player"), 1, .5f);
		playerObject.AddComponent<Animator>();
		// With gravity scale 0 the physics step neither pulls the player down nor rests it on a
		// floor.
		playerObject.AddComponent<Rigidbody2D>().gravityScale = 0;
		Player player = playerObject.AddComponent<Player>();
		// The clips carry only a name, which is what AudioSource.PlayOneShot prints.
		player.lavaRiseSfx = new AudioClip { name = "LavaRise" };
		player.dieSfx = new AudioClip { name = "Die" };
		player.crystalSfx = new AudioClip { name = "Crystal" };
		PlayerControl control = playerObject.AddComponent<PlayerControl>();
		control.buttonSfx = new AudioClip { name = "Button" };
		control.error = Host.Prefab(Make("Error", 0, 0));
		playerObject.AddComponent<Screenshot>();
		playerObject.AddComponent<PlayerLight>();
		Make("PlayerSound", 0, 0);
		Make("LavaRiseSound", 0, 0);
		Make("ButtonSound", 0, 0);
		Make("Player Light", 0, 0).AddComponent<UnityEngine.Light>().intensity = 2;
		GameObject pulse = Make("Light", 0, 5);
		pulse.AddComponent<UnityEngine.Light>();
		// Unqualified, Light is the game's own type with maxIntensity and deltaIntensity, not the
		// UnityEngine.Light added just above; this object carries both.
		Light pulseLight = pulse.AddComponent<Light>();
		pulseLight.maxIntensity = 1;
		pulseLight.deltaIntensity = .05f;

		// Layer 2 keeps Physics2D.Raycast from ever returning this box.
		Box(Make("Lava", 0, -10), 40, 4, true).layer = 2;
		GameObject spawnerObject = Box(Make("Spawner", 0, 10), 20, 30, true);
		spawnerObject.layer = 2;
		Spawner spawner = spawnerObject.AddComponent<Spawner>();
		// Positions given to Make are world positions: SpawnPoint at (0, 10) under the spawner at
		// (0, 10) gets local position (0, 0), and StartPoint1 gets (0, -10).
		spawner.spawnPoint = Make("SpawnPoint", 0, 10, spawnerObject).transform;
		spawner.startPoint1 = Make("StartPoint1", 0, 0, spawnerObject).transform;
		spawner.startPoint2 = Make("StartPoint2", 0, 10, spawnerObject).transform;
		// One crystal prefab serves both levels; Instantiate remaps only references inside the
		// cloned hierarchy, so level clones keep pointing at this prefab.
		GameObject crystal = Host.Prefab(Box(Make("Crystal", 0, 0, null, "Crystal"), 1, 1, true));
		spawner.levels = new GameObject[] { Level("LevelA", 1, crystal), Level("LevelB", -1, crystal) };

		GameObject tutorialObject = Box(Make("Tutorial", 0, 5), 16, 20, true);
		tutorialObject.layer = 2;
		Tutorial tutorial = tutorialObject.AddComponent<Tutorial>();
		tutorial.tutorialMonster = Host.Prefab(Make("HintMonster", 0, 0));
		tutorial.tutorialLadder = Host.Prefab(Make("HintLadder", 0, 0));
		tutorial.tutorialCrystal = Host.Prefab(Make("HintCrystal", 0, 0));

		GameObject logger = Make("ScreenLogger", 0, 0);
		ScreenLogger screenLogger = logger.AddComponent<ScreenLogger>();
		screenLogger.googleAnalytic = logger.AddComponent<GoogleAnalyticsV3>();
		screenLogger.screenName = "Game";

		// The buttons of each screen, each screen's apart from the others'.
		Button("ButtonPlay", 12, 0);
		// Buttons are 1.5 square and 2 apart, so gaps separate them: a press at (12.5, 2.3) lands
		// only in ButtonCredit.
		Button("ButtonCredit", 12, 2);
		// Both mute buttons share one spot; the second is deactivated at the end, and Raycast sees
		// only colliders of active objects, so one is pressable at a time.
		control.buttonMute1 = Button("ButtonMute1", 12, 4);
		control.buttonMute2 = Button("ButtonMute2", 12, 4);
		Button("ButtonPause", 12, 8);
		Button("ButtonFb", 14, 0);
		Button("ButtonTwitter", 14, 2);
		Button("ButtonWeb", 14, 4);
		Button("ButtonExit", 14, 6);
		Button("ButtonResume", 16, 0);
		Button("ButtonExit", 16, 2);
		Button("ButtonPlay", 18, 0);
		Button("ButtonExit", 18, 2);
		Button("ButtonLike", 18, 4);
		control.resultButtonMute1 = Button("ButtonMute1", 18, 6);
		control.resultButtonMute2 = Button("ButtonMute2", 18, 6);
		Button("ButtonShare", 18, 8);
		control.buttonMute2.SetActive(false);
		control.resultButtonMute2.SetActive(false);
	}

	/// <summary>
	/// A level piece 10 high: floors (lines) at -2.5 and 2.5, a ladder up to each, a monster between a
	/// wall and a block on the upper floor; side -1 mirrors it.
	/// </summary>
	static GameObject Level(string name, float side, GameObject crystal)
	{
		GameObject level = Box(Make(name, 0, 0, null, "Level"), 16, 10, true);
		level.layer = 2;
		Box(Make("Wall", 0, -2.5f, level, "Wall"), 16, 0);
		Box(Make("Wall", 0, 2.5f, level, "Wall"), 16, 0);
		// With side 1 the wall sits at x -7 and the block at 6; side -1 puts them at 7 and -6.
		Box(Make("Wall", -7 * side, 3, level, "Wall"), .2f, 1);
		Box(Make("Block", 6 * side, 3, level), 1, 1);
		Box(Make("Ladder", 4 * side, 0, level), 1, 5, true).AddComponent<Animation>();
		// The ladders alternate sides: one spans y -2.5 to 2.5 between the floors, the other 2.5
		// to 7.5, past the piece's top at 5.
		Box(Make("Ladder", -4 * side, 5, level), 1, 5, true).AddComponent<Animation>();
		GameObject monster = Box(Make("Monster", -2 * side, 3, level), 1, 1);
		monster.AddComponent<Animation>();
		// Left at gravity scale 1, the physics step pulls the monster onto the zero-height upper
		// floor and rests its centre at 2.5 + (0 + 1) / 2 + .0001 = 3.0001.
		monster.AddComponent<Rigidbody2D>();
		monster.AddComponent<Monster>();
		Box(Make("Battery", -5 * side, -2, level, "Battery"), 1, 1);
		LevelManager levelManager = level.AddComponent<LevelManager>();
		levelManager.crystals = new GameObject[] { crystal };
		levelManager.spawnPoint = new Transform[] {
			Make("CrystalPoint", 2 * side, -2, level).transform,
			Make("CrystalPoint", -2 * side, -2, level).transform,
			Make("CrystalPoint", 3 * side, 3, level).transform };
		levelManager.maxCrystal = 2;
		return Host.Prefab(level);
	}

	static GameObject Make(string name, float x, float y, GameObject parent = null, string tag = "Untagged")
	{
		GameObject g = new GameObject(name) { tag = tag };
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.position = new Vector3(x, y);
		return g;
	}

	static GameObject Box(GameObject g, float width, float height, bool trigger = false)
	{
		Collider2D box = g.AddComponent<Collider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
		return g;
	}

	static GameObject Button(string name, float x, float y)
	{
		GameObject button = Box(Make(name, x, y), 1.5f, 1.5f);
		button.AddComponent<Animation>();
		return button;
	}
}
