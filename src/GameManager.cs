using UnityEngine;

/// <summary>
/// Game manager: the game state, each run's speed, scroll and scores, and the bests.
/// </summary>
public class GameManager : MonoBehaviour 
{
	public static string gameState;
	public static float gameSpeed;
	public static int height;
	public static int score;
	public static int totalScore;
	public static int heightHighscore;
	public static int scoreHighscore;
	public static int totalHighscore;

	private const float startSpeed = .5f;
	private const float acceleration = .1f;

	private float runSpeed;
	private float distance;
	private GameObject player;
	private Vector3 playerStart;

	void Start() 
	{
		gameState = "MenuScreen";
		heightHighscore = PlayerPrefs.GetInt("heightHighscore");
		scoreHighscore = PlayerPrefs.GetInt("scoreHighscore");
		totalHighscore = PlayerPrefs.GetInt("totalHighscore");
		player = GameObject.Find("Player");
		playerStart = player.transform.position;
	}

	void Update() 
	{
		// Outside GameScreen the world stands still; runSpeed keeps the run's speed for a resume.
		gameSpeed = 0;
		switch (gameState) 
		{
		case "PreGame":
		case "Retry":
			NewRun();
			gameState = "GameScreen";
			break;
		case "CreditEnter":
			gameState = "CreditScreen";
			break;
		case "CreditBack":
			gameState = "MenuScreen";
			break;
		case "GameScreen":
			runSpeed += acceleration * Time.deltaTime;
			gameSpeed = runSpeed;
			// The level pieces scroll down, as Player and Monster sink themselves.
			GameObject[] levels = GameObject.FindGameObjectsWithTag("Level");
			for (int i = 0; i < levels.Length; i++)
			{
				levels[i].transform.Translate(0, -gameSpeed * Time.deltaTime, 0);
			}
			distance += gameSpeed * Time.deltaTime;
			height = (int)distance;
			totalScore = height + score;
			break;
		}
	}

	void NewRun()
	{
		score = 0;
		height = 0;
		totalScore = 0;
		distance = 0;
		runSpeed = startSpeed;
		player.transform.position = playerStart;
		Player.playerState = "Idle";
		player.collider2D.enabled = true;
		player.collider2D.isTrigger = false;
		player.rigidbody2D.velocity = Vector2.zero;
		player.rigidbody2D.gravityScale = 0;
	}

	/// <summary>
	/// Called by Player one second into the death animation.
	/// </summary>
	public static void GameOver()
	{
		gameState = "ResultScreen";
	}
}
