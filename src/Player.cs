/*
 * Runs the player through a static string state machine. In Move, the player walks toward
 * TouchManager.touchDownPosition.x, then climbs up, climbs down or stops, depending on the static
 * climb flags. Every state also drifts down with GameManager.gameSpeed. Crystals add to the score.
 * Lava or a monster starts a death sequence that ends in GameManager.GameOver.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Player : MonoBehaviour {

	private Animator anim;

	private TextMesh debugger;

	/// <summary>
	/// Shared statically, and Monster sets it to Idle on contact. Update acts on Idle, Move,
	/// ClimbUp, ClimbDown and Stop; any other value leaves only the downward drift.
	/// </summary>
	public static string playerState;
	public int moveSpeed = 11;
	private AudioSource playerAudioSource;
	private AudioSource lavaRiseAudioSource;
	public AudioClip lavaRiseSfx;
	public AudioClip dieSfx;
	public AudioClip crystalSfx;

	public static bool climbUp, climbDown;

	void Start () {
		anim = GameObject.Find("Player").GetComponent<Animator>();
		playerState = "Idle";
		climbUp = false;climbDown=false;
		// The objects named PlayerSound and LavaRiseSound must exist in the scene before Start
		// runs, because each gets an AudioSource added here.
		playerAudioSource = GameObject.Find("PlayerSound").AddComponent<AudioSource>();
		lavaRiseAudioSource = GameObject.Find("LavaRiseSound").AddComponent<AudioSource>();
	}

	void Update () {
		// Applied in every state, so the player scrolls with the world even while climbing.
		transform.Translate(0, -GameManager.gameSpeed*Time.deltaTime, 0);
		switch(playerState){
			case "Idle":
				anim.SetTrigger("stop");
				break;
			case "Move":
				{
					if(RightDirection()){
						// menghadap kanan
						transform.localScale = new Vector3(-1, 1, 1);
						transform.Translate(moveSpeed*Time.deltaTime, 0, 0);
						anim.SetTrigger("run");
						// Once the player passes the target x, the climb flags pick the next
						// state: up wins over down, and with neither flag set the state becomes
						// Stop.
						if(transform.position.x > TouchManager.touchDownPosition.x){
							if(climbUp){
								playerState="ClimbUp";
								anim.SetTrigger("climb");
							}else if(climbDown){
								playerState="ClimbDown";
								anim.SetTrigger("climb");
							}else{
								playerState="Stop";
							}
						}
					}else{
						//menghadap kiri
						transform.localScale = new Vector3(1, 1, 1);
						transform.Translate(-moveSpeed*Time.deltaTime, 0, 0);
						anim.SetTrigger("run");
						if(transform.position.x < TouchManager.touchDownPosition.x){
							if(climbUp){
								playerState="ClimbUp";
								anim.SetTrigger("climb");
							}else if(climbDown){
								playerState="ClimbDown";
								anim.SetTrigger("climb");
							}else{
								playerState="Stop";
							}
						}
					}
				}
				break;
			case "ClimbUp":
				// Climbing continues until something else changes playerState; for example, a
				// collision with an object named Wall sets Idle.
				transform.Translate(0, moveSpeed*Time.deltaTime, 0);
				break;
			
			case "ClimbDown":
				transform.Translate(0, -moveSpeed*Time.deltaTime, 0);
				break;

			case "Stop":
				anim.SetTrigger("stop");
				// Stop clears both climb flags and hands over to Idle within the same frame.
				climbUp = false; climbDown = false;
				transform.Translate(Vector3.zero);
				playerState="Idle";
				break;
			default:
				break;
		}
	}

	// untuk mengecek apakah menghadap ke kanan
	private bool RightDirection(){
		// A target exactly at the player's x counts as facing left.
		if(TouchManager.touchDownPosition.x > transform.position.x)
			return true;
		else
			return false;
	}
	void UpdateHighScore(){
		if(GameManager.height >= GameManager.heightHighscore){
			GameManager.heightHighscore=GameManager.height;
			PlayerPrefs.SetInt("heightHighscore", GameManager.height);
		}else{
			GameManager.heightHighscore = PlayerPrefs.GetInt("heightHighscore");
		}
		
		if(GameManager.score >= GameManager.scoreHighscore){
			GameManager.scoreHighscore=GameManager.score;
			PlayerPrefs.SetInt("scoreHighscore", GameManager.score);
		}else{
			GameManager.scoreHighscore = PlayerPrefs.GetInt("scoreHighscore");
		}
		if(GameManager.totalScore >= GameManager.totalHighscore){
			GameManager.totalHighscore=GameManager.totalScore;
			PlayerPrefs.SetInt("totalHighscore", GameManager.totalScore);
		}else{
			GameManager.totalHighscore = PlayerPrefs.GetInt("totalHighscore");
		}
	}
	
	void OnCollisionEnter2D(Collision2D other) {
		if (other.collider.name == "Wall"){
			playerState="Idle";
		}
		if(other.collider.name == "Monster"){
			StartCoroutine(DeadAnimation());
		}
	}
	void OnTriggerEnter2D(Collider2D other) {
		if (other.collider2D.name == "Lava"){
			// Lava saves records here; on monster contact, Monster runs its own copy of this
			// check.
			UpdateHighScore();
			StartCoroutine(DeadAnimation());
		}
		if(other.collider2D.tag =="Crystal"){
			Debug.Log("Play Sound");
			playerAudioSource.PlayOneShot(crystalSfx);
			GameManager.score++;
			Destroy(other.gameObject);
		}
	}

	IEnumerator DeadAnimation(){
		// Turning off the collider ends further contacts while the body is launched upward under
		// stronger gravity. One second later, the lava sound plays and the game ends.
		collider2D.isTrigger=true;
		collider2D.enabled=false;
		GameManager.gameState = "DeadAnimation";
		playerAudioSource.PlayOneShot(dieSfx);
		anim.SetTrigger("dead");
		rigidbody2D.gravityScale=5;
		rigidbody2D.velocity = new Vector2(0, 25);
		yield return new WaitForSeconds(1);
		lavaRiseAudioSource.PlayOneShot(lavaRiseSfx);
		GameManager.GameOver();
	}
}
