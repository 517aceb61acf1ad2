/*
 * Drives the game through Host, which the tests use to step frames, inject presses and keys, and
 * load scenes. Results are read from the game's static fields, from scene objects and from the
 * text the game writes to the console, where sounds, ad calls and opened URLs show up as lines.
 * The constructor gives each test instance a fresh data folder and a captured console, then
 * registers the scenes and loads Game before the test body runs. Helpers turn seconds into a
 * number of steps, a tap into a press plus a short wait, and a name into the active objects that
 * carry it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each thing the game does, played on the example's scenes as the example plays them,
/// then the rules those rest on. The tests share the game's static state, so they run one after another.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Holds all console text written after the constructor redirects output. Count searches this
	/// whole buffer, so its totals include lines logged while the constructor loads the scene, not
	/// just lines from the test body.
	/// </summary>
	readonly StringWriter output = new StringWriter();
	/// <summary>
	/// A new temporary directory for every test instance, so the file the result-screen test looks
	/// for is searched in a folder that began empty.
	/// </summary>
	readonly string dataFolder = Directory.CreateTempSubdirectory().FullName;

	public GameTests()
	{
		// Set before any scene is loaded, so loading code that reads the data path already sees
		// this folder.
		Application.persistentDataPath = dataFolder;
		// Redirected before the first load so lines logged during that load, such as the
		// screen-name analytics line, are captured.
		Console.SetOut(output);
		Scenes.Register();
		Host.Load("Game");
		// Lets the loaded scene run a couple of frames before the test body starts.
		Wait(.04f);
	}

	static void Wait(float seconds)
	{
		// Converts seconds to a frame count by rounding seconds / Time.deltaTime. With a frame
		// time of .02, Wait(.04f) runs two steps and Wait(1) runs fifty.
		for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) Host.Step();
	}

	static void Tap(float x, float y)
	{
		// Waiting after the press lets the press be handled and its follow-up frames run before
		// the caller asserts anything.
		Host.Press(x, y);
		Wait(.04f);
	}

	static void Tap(GameObject g) { Tap(g.transform.position.x, g.transform.position.y); }
	/// <summary>
	/// Only objects active in the hierarchy and matching the exact name are returned, so hidden
	/// copies such as the swapped-out mute buttons are not counted.
	/// </summary>
	static GameObject[] All(string name) { return Host.objects.Where(g => g.activeInHierarchy && g.name == name).ToArray(); }
	/// <summary>
	/// First throws if no active object has the name.
	/// </summary>
	static GameObject Lowest(string name) { return All(name).OrderBy(g => g.transform.position.y).First(); }
	static Transform PlayerAt { get { return GameObject.Find("Player").transform; } }
	static GameObject CrystalPrefab { get { return GameObject.Find("Spawner").GetComponent<Spawner>().levels[0].GetComponent<LevelManager>().crystals[0]; } }
	/// <summary>
	/// Compares x and y within .05 and ignores z.
	/// </summary>
	static bool Near(Vector3 a, Vector3 b) { return Math.Abs(a.x - b.x) < .05f && Math.Abs(a.y - b.y) < .05f; }
	/// <summary>
	/// Splitting on the text yields one more piece than there are non-overlapping matches: "a x b
	/// x" split on "x" gives three pieces, so the count is 2.
	/// </summary>
	int Count(string text) { return output.ToString().Split(text).Length - 1; }

	static void Play()
	{
		// (12, 0) is where the menu's play button is tapped. The extra wait lets PreGame pass into
		// GameScreen.
		Tap(12, 0);
		Wait(.04f);
	}

	static void DieInLava()
	{
		// Puts the player on the lava object; one step is enough for the contact to be handled.
		PlayerAt.position = GameObject.Find("Lava").transform.position;
		Host.Step();
	}

	[Fact]
	public void SplashRequestsAdsThenLoadsTheGame()
	{
		Host.Load("Splash");
		// After 1.9 seconds each ad call has been logged once and GameManager does not exist yet.
		// After a further .2 seconds it does, so the scene switch falls between these two waits.
		Wait(1.9f);
		Assert.Equal(1, Count("ad create banner 320x50 Bottom banner-ad-unit"));
		Assert.Equal(1, Count("ad load banner-ad-unit"));
		Assert.Equal(1, Count("ad create interstitial interstitial-ad-unit"));
		Assert.Equal(1, Count("ad load interstitial-ad-unit"));
		Assert.Equal("SplashIxdeza", GameObject.Find("SplashLogo1").animation.clip);
		Assert.Null(GameObject.Find("GameManager"));
		Wait(.2f);
		Assert.NotNull(GameObject.Find("GameManager"));
		Assert.Equal("MenuScreen", GameManager.gameState);
	}

	[Fact]
	public void PlayStartsARunWithTwoPiecesAndTheirCrystals()
	{
		// Takes a single step instead of calling Tap, because PreGame lasts only until the next
		// few frames.
		Host.Press(12, 0);
		Host.Step();
		Assert.Equal("PreGame", GameManager.gameState);
		Wait(.04f);
		Assert.Equal("GameScreen", GameManager.gameState);
		GameObject[] pieces = GameObject.FindGameObjectsWithTag("Level");
		// Rounded heights 0 and 10, in the order FindGameObjectsWithTag returns the pieces.
		Assert.Equal(new[] { 0.0, 10.0 }, pieces.Select(p => Math.Round(p.transform.position.y)));
		foreach (GameObject piece in pieces)
		{
			Transform[] points = piece.GetComponent<LevelManager>().spawnPoint;
			GameObject[] crystals = GameObject.FindGameObjectsWithTag("Crystal").Where(c => c.transform.parent == piece.transform).ToArray();
			Assert.InRange(crystals.Length, 0, 2);
			// Exact x and y equality: every crystal must sit on a spawn point that belongs to its
			// own piece.
			Assert.All(crystals, c => Assert.Contains(points, p => p.parent == piece.transform && p.position.x == c.transform.position.x && p.position.y == c.transform.position.y));
		}
	}

	[Fact]
	public void CreditsOpenEachLinkAndGoBack()
	{
		Tap(12, 2);
		Wait(.6f);
		Assert.Equal("CreditScreen", GameManager.gameState);
		Tap(14, 0);
		// Right after the first link tap nothing has been opened. All three open-url lines appear
		// only after the later wait, so each link opens some time after its tap.
		Assert.Equal(0, Count("facebook"));
		Tap(14, 2);
		Tap(14, 4);
		Wait(.5f);
		Assert.Equal(1, Count("open url https://www.facebook.com/examplestudio"));
		Assert.Equal(1, Count("open url https://twitter.com/examplestudiogames"));
		Assert.Equal(1, Count("open url http://www.studio.example/"));
		Tap(14, 6);
		Wait(.6f);
		Assert.Equal("MenuScreen", GameManager.gameState);
	}

	[Fact]
	public void MuteSwapsBothPairsAndSilencesSounds()
	{
		Tap(12, 4);
		Wait(.5f);
		// A mute tap swaps both button pairs: no active ButtonMute1 remains and two ButtonMute2
		// become active.
		Assert.Empty(All("ButtonMute1"));
		Assert.Equal(2, All("ButtonMute2").Length);
		Assert.True(AudioListener.pause);
		Assert.Equal(0, AudioListener.volume);
		int sounds = Count("sound Button");
		Tap(12, 4);
		Wait(.5f);
		// The unmuting tap adds no Button sound line.
		Assert.Equal(sounds, Count("sound Button"));
		Assert.Equal(2, All("ButtonMute1").Length);
		Assert.Empty(All("ButtonMute2"));
		Assert.False(AudioListener.pause);
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void TouchGivesTheWorldPointAndSpaceQuits()
	{
		Host.Press(3, 4);
		Host.Step();
		Assert.Equal("TouchDown", TouchManager.touchState);
		Assert.Equal(new Vector3(3, 4), TouchManager.touchDownPosition);
		Host.Step();
		Assert.Equal("Idle", TouchManager.touchState);
		Host.Key(KeyCode.Space);
		Host.Step();
		Assert.True(Host.quit);
		// Reset because Host state is static and would carry over into the next test.
		Host.quit = false;
	}

	[Fact]
	public void TapOnAPickupWalksThereAndEmptySpaceShowsTheMarker()
	{
		Play();
		GameObject battery = Lowest("Battery");
		float x = battery.transform.position.x;
		Tap(battery);
		Assert.Equal("Move", Player.playerState);
		// While the player is in the Move state, a tap on empty space adds no error marker; once
		// idle, the same tap adds exactly one.
		Tap(0, 30);
		Assert.Empty(All("Error(Clone)"));
		Wait(1);
		Assert.Equal("Idle", Player.playerState);
		// localScale.x is -1 when the target lies at positive x and 1 otherwise.
		Assert.Equal(x > 0 ? -1 : 1, PlayerAt.localScale.x);
		Assert.InRange(PlayerAt.position.x, x - .5f, x + .5f);
		Tap(0, 30);
		Assert.Single(All("Error(Clone)"));
		// A crystal is placed at the mirrored x, .4 above the player's position, and tapped so the
		// player walks back and its facing flips.
		Tap((GameObject)UnityEngine.Object.Instantiate(CrystalPrefab, new Vector3(-x, PlayerAt.position.y + .4f), Quaternion.identity));
		Wait(1);
		Assert.Equal(x > 0 ? 1 : -1, PlayerAt.localScale.x);
		Assert.InRange(PlayerAt.position.x, -x - .5f, -x + .5f);
	}

	[Fact]
	public void LadderInReachIsClimbedUpToTheNextFloor()
	{
		Play();
		GameObject ladder = Lowest("Ladder");
		Tap(ladder);
		Assert.Equal("LadderRight", ladder.animation.clip);
		Wait(1.5f);
		Assert.Equal("Idle", Player.playerState);
		Assert.InRange(PlayerAt.position.x - ladder.transform.position.x, -.5f, .5f);
		Assert.InRange(PlayerAt.position.y - ladder.transform.position.y, 2.25f, 2.75f);
	}

	[Fact]
	public void LadderReachIsLessThanFiveUpAndSixAndAHalfDown()
	{
		Play();
		GameObject ladder = Lowest("Ladder");
		// Each pair gives how far the player stands below the ladder and whether it can be
		// reached: 4.9 up is in reach and 5.1 is not; 6.4 down is in reach and 6.6 is not.
		// Subtracting (ladder.x, below) also moves the player to x = 0.
		foreach (var (below, reach) in new[] { (4.9f, true), (5.1f, false), (-6.4f, true), (-6.6f, false) })
		{
			// The previous case may have left the player moving, so the state is reset to Idle
			// before the next tap.
			Player.playerState = "Idle";
			PlayerAt.position = ladder.transform.position - new Vector3(ladder.transform.position.x, below);
			int markers = All("Error(Clone)").Length;
			Tap(ladder);
			Assert.Equal(reach ? "LadderRight" : "LadderWrong", ladder.animation.clip);
			// An out-of-reach tap adds one error marker; a tap within reach adds none.
			Assert.Equal(reach ? markers : markers + 1, All("Error(Clone)").Length);
			Assert.Equal(reach ? "Move" : "Idle", Player.playerState);
			// A positive offset sets climbUp and a negative offset sets climbDown.
			if (reach) Assert.Equal((below > 0, below < 0), (Player.climbUp, Player.climbDown));
		}
	}

	[Fact]
	public void CrystalTouchedScoresAndGoes()
	{
		Play();
		GameObject crystal = (GameObject)UnityEngine.Object.Instantiate(CrystalPrefab, PlayerAt.position, Quaternion.identity);
		Wait(.04f);
		Assert.Equal(1, GameManager.score);
		Assert.Equal(1, Count("sound Crystal"));
		// A destroyed Unity object compares equal to null through UnityEngine.Object's overloaded
		// ==.
		Assert.True(crystal == null);
	}

	[Fact]
	public void PlayerLightFadesAndABatteryRestoresIt()
	{
		UnityEngine.Light light = GameObject.Find("Player Light").light;
		Play();
		Wait(1);
		// After a second of play the light has dropped from 2 to between 1.9 and 1.99.
		Assert.InRange(light.intensity, 1.9f, 1.99f);
		GameObject battery = Lowest("Battery");
		battery.transform.position = PlayerAt.position;
		Wait(.04f);
		Assert.InRange(light.intensity, 1.998f, 2);
		Assert.True(battery == null);
		DieInLava();
		Wait(1.1f);
		// Once the run ends and a second has passed, the light is back at 2.
		Assert.Equal(2, light.intensity);
	}

	[Fact]
	public void LightPulsesWhilePlayingAndIsOffInPause()
	{
		UnityEngine.Light light = GameObject.Find("Light").light;
		Play();
		float low = 1, high = 0;
		for (int i = 0; i < 100; i++)
		{
			Host.Step();
			// Over 100 steps the intensity stays within 0 to 1, allowing .05 of slack, and gets
			// close to both ends.
			Assert.InRange(light.intensity, -.05f, 1.05f);
			low = Math.Min(low, light.intensity);
			high = Math.Max(high, light.intensity);
		}
		Assert.True(low < .05f && high > .95f);
		Tap(12, 8);
		Wait(.6f);
		Assert.Equal("PauseScreen", GameManager.gameState);
		Assert.Equal(0, light.intensity);
	}

	[Fact]
	public void MonsterWalksOverSpeedOneTurnsAtAWallAndKillsThePlayer()
	{
		Play();
		GameObject monster = Lowest("Monster");
		float x = monster.transform.position.x;
		PlayerAt.position = new Vector3(0, 40);
		// The player is moved to y = 40. The monster holds its x for four seconds and moves only
		// after gameSpeed rises above 1.
		Wait(4);
		Assert.Equal(x, monster.transform.position.x);
		Wait(1.5f);
		Assert.True(GameManager.gameSpeed > 1);
		Assert.NotEqual(x, monster.transform.position.x);
		Assert.Equal("Monster", monster.animation.clip);
		Wait(2);
		Assert.Equal("MonsterRight", monster.animation.clip);
		x = monster.transform.position.x;
		Wait(.1f);
		// Multiplying by the sign of the old x tests for movement toward x = 0 from either side.
		// From 3 to 2.9 this gives 2.9 < 3, and from -3 to -2.9 it gives 2.9 < 3.
		Assert.True(monster.transform.position.x * Math.Sign(x) < x * Math.Sign(x));
		PlayerAt.position = monster.transform.position;
		Host.Step();
		Assert.Equal("DeadAnimation", GameManager.gameState);
		// Death writes the run's total to PlayerPrefs under totalHighscore.
		Assert.Equal(GameManager.totalScore, PlayerPrefs.GetInt("totalHighscore"));
		Assert.Equal(GameManager.totalScore, GameManager.totalHighscore);
	}

	[Fact]
	public void MonsterTurnsOncePerBump()
	{
		Play();
		GameObject monster = Lowest("Monster"), block = Lowest("Block");
		// Picks a wall whose collider has a nonzero height.
		GameObject wall = All("Wall").First(w => w.collider2D.size.y > 0);
		monster.transform.position = wall.transform.position;
		Wait(.04f);
		Assert.Equal("MonsterRight", monster.animation.clip);
		monster.transform.position = block.transform.position;
		Wait(.5f);
		Assert.Equal("MonsterRight", monster.animation.clip);
		// Staying on the block for .5 seconds did not turn the monster again. The monster is moved
		// away for one step so that the next contact counts as a new bump.
		monster.transform.position = new Vector3(0, 40);
		Host.Step();
		monster.transform.position = block.transform.position;
		Host.Step();
		Assert.Equal("Monster", monster.animation.clip);
	}

	[Fact]
	public void DeathByLavaKeepsTheBestsAndShowsTheResult()
	{
		Play();
		Wait(2.5f);
		DieInLava();
		Assert.Equal("DeadAnimation", GameManager.gameState);
		Assert.Equal(25, PlayerAt.GetComponent<Rigidbody2D>().velocity.y);
		Assert.Equal(1, Count("sound Die"));
		int height = GameManager.height, total = GameManager.totalScore;
		// After 2.5 seconds of play: height 1, score 0, total 1.
		Assert.Equal(new[] { 1, 0, 1 }, new[] { height, GameManager.score, total });
		Assert.Equal(total, GameManager.totalHighscore);
		Wait(.9f);
		Assert.Equal("DeadAnimation", GameManager.gameState);
		Wait(.2f);
		Assert.Equal("ResultScreen", GameManager.gameState);
		Assert.Equal(1, Count("sound LavaRise"));
		// The static bests are cleared before reloading, so the values read back after the reload
		// must come from stored prefs.
		GameManager.heightHighscore = GameManager.totalHighscore = 0;
		Host.Load("Game");
		Host.Step();
		Assert.Equal(new[] { height, total }, new[] { GameManager.heightHighscore, GameManager.totalHighscore });
	}

	[Fact]
	public void BestsAboveTheRunAreKeptAndTheRunKeepsItsTotal()
	{
		// The stored bests are seeded above anything this short run reaches, so none of them may
		// be lowered.
		foreach (string best in new[] { "heightHighscore", "scoreHighscore", "totalHighscore" }) PlayerPrefs.SetInt(best, 7);
		Host.Load("Game");
		Play();
		DieInLava();
		Assert.Equal(0, GameManager.totalScore);
		Assert.Equal(new[] { 7, 7, 7 }, new[] { GameManager.heightHighscore, GameManager.scoreHighscore, GameManager.totalHighscore });
		Assert.Equal(7, PlayerPrefs.GetInt("totalHighscore"));
	}

	[Fact]
	public void PauseStopsTheWorldResumeGoesOnAndExitClearsTheLevel()
	{
		Play();
		Wait(1);
		Tap(12, 8);
		Wait(.6f);
		Assert.Equal("PauseScreen", GameManager.gameState);
		float speed = GameManager.gameSpeed;
		string before = string.Join(" ", Host.objects.Select(g => g.transform.position));
		Wait(1);
		// Every object's position string is unchanged after a second of pause.
		Assert.Equal(before, string.Join(" ", Host.objects.Select(g => g.transform.position)));
		Assert.Equal(0, GameManager.gameSpeed);
		Tap(16, 0);
		Wait(.6f);
		Assert.Equal("GameScreen", GameManager.gameState);
		Assert.InRange(GameManager.gameSpeed, .6f, .7f);
		Tap(12, 8);
		Wait(.6f);
		Tap(16, 2);
		Wait(.6f);
		Assert.Equal("MenuScreen", GameManager.gameState);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Level"));
	}

	[Fact]
	public void ResultScreenRetriesLikesSharesAndExits()
	{
		Play();
		Wait(1);
		DieInLava();
		Wait(1.1f);
		Tap(18, 4);
		Tap(18, 8);
		Wait(.6f);
		Assert.Equal(1, Count("open url https://play.google.com/store/apps/details?id=com.example.lavarunner"));
		// Exactly one .png file is expected in the data folder, and its first four bytes must
		// match a fixed header.
		byte[] png = File.ReadAllBytes(Directory.GetFiles(dataFolder, "*.png").Single());
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
		Assert.Equal(1, Count("android com.unity3d.player.UnityPlayer.currentActivity.startActivity(android.content.Intent)"));
		Tap(18, 0);
		Wait(.6f);
		Assert.Equal("GameScreen", GameManager.gameState);
		Assert.Equal(0, GameManager.score);
		Assert.Equal("Idle", Player.playerState);
		Assert.True(PlayerAt.GetComponent<Collider2D>().enabled);
		// Retry puts the player back near y = -2.45 with its collider enabled.
		Assert.InRange(PlayerAt.position.y, -2.5f, -2.4f);
		DieInLava();
		Wait(1.1f);
		Tap(18, 2);
		Wait(.6f);
		Assert.Equal("MenuScreen", GameManager.gameState);
	}

	[Fact]
	public void EachPieceLeavingTheSpawnerBringsANewOne()
	{
		Play();
		PlayerAt.position = new Vector3(0, 40);
		Wait(10.5f);
		GameObject[] pieces = GameObject.FindGameObjectsWithTag("Level");
		// After 10.5 seconds with the player out of the way, three pieces exist and the highest
		// sits between 9 and 10.
		Assert.Equal(3, pieces.Length);
		Assert.InRange(pieces.Max(p => p.transform.position.y), 9, 10);
		DieInLava();
		Wait(1.1f);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Level"));
	}

	[Fact]
	public void TutorialShowsOneHintEachOverItsTarget()
	{
		Play();
		// If the run shows no crystal hint, a crystal is spawned at (-6, 0) so that one appears.
		if (All("TutorialCrystal").Length == 0)
		{
			UnityEngine.Object.Instantiate(CrystalPrefab, new Vector3(-6, 0), Quaternion.identity);
			Wait(.04f);
		}
		foreach (var (hint, tag, above) in new[] { ("TutorialMonster", "Monster", 1.5f), ("TutorialLadder", "Ladder", 4.5f), ("TutorialCrystal", "Crystal", .5f) })
			Assert.Contains(Host.objects, g => (g.name == tag || g.tag == tag) && Near(All(hint).Single().transform.position, g.transform.position + new Vector3(0, above)));
		GameObject crystal = GameObject.FindGameObjectsWithTag("Crystal").Single(c => Near(All("TutorialCrystal")[0].transform.position, c.transform.position + new Vector3(0, .5f)));
		// Destroying the crystal under the hint removes that hint. Later, death removes the
		// monster hint and retry brings it back.
		UnityEngine.Object.Destroy(crystal);
		Wait(.04f);
		Assert.Empty(All("TutorialCrystal"));
		DieInLava();
		Wait(1.1f);
		Assert.Empty(All("TutorialMonster"));
		Tap(18, 0);
		Wait(.6f);
		Assert.Single(All("TutorialMonster"));
	}

	[Fact]
	public void ScreenLoggerLogsTheScreenName()
	{
		// Passes only because the constructor's load of Game already logged the line; the test
		// body logs nothing itself.
		Assert.Equal(1, Count("analytics screen Game"));
	}

	[Fact]
	public void PiecesGetUpToMaxCrystalNeverTwiceInARowAtOnePoint()
	{
		Play();
		GameObject level = GameObject.Find("Spawner").GetComponent<Spawner>().levels[0];
		// Thirty copies of the first level piece are placed at x = 40.
		GameObject[] pieces = Enumerable.Range(0, 30).Select(i => (GameObject)UnityEngine.Object.Instantiate(level, new Vector3(40, 0), Quaternion.identity)).ToArray();
		Wait(.04f);
		foreach (GameObject piece in pieces)
		{
			Vector3[] crystals = Host.objects.Where(g => g.tag == "Crystal" && g.transform.parent == piece.transform).Select(g => g.transform.position).ToArray();
			Assert.InRange(crystals.Length, 0, 2);
			// Adjacent crystals in the same piece never share a position.
			for (int i = 1; i < crystals.Length; i++) Assert.NotEqual(crystals[i - 1], crystals[i]);
		}
	}
}
