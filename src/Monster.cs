/*
 * Moves a monster sideways and downward with the shared game speed, and turns it around when it
 * hits a wall or block. Touching the player sets the player to Idle and saves any beaten records
 * to PlayerPrefs. bumpTime and the Bump coroutine let only the first hit in a half-second window
 * flip the monster.
 */
using UnityEngine;
using System.Collections;

public class Monster : MonoBehaviour {

	private int bumpTime;
	private int multiplier;
	float moveSpeed = 3f;
	bool faceLeft = true;
	
	void Start () {
		animation.Play("Monster");
	}

	void Update () {
		// multiplier gates sideways walking: a speed above 1 enables it, a speed of 0 stops it,
		// and any other value keeps the last setting.
		if(GameManager.gameSpeed>1f){
			multiplier = 1;
		}else if(GameManager.gameSpeed == 0f){
			multiplier = 0;
		}
		transform.Translate(-moveSpeed*multiplier*Time.deltaTime, -GameManager.gameSpeed*Time.deltaTime, 0);
	}

	void Flip(){
		if(faceLeft){
			animation.Play("MonsterRight");
			faceLeft=false;
		}else{
			animation.Play("Monster");
			faceLeft = true;
		}
	}
	void OnCollisionEnter2D(Collision2D other) {
		if((other.collider.tag=="Wall") || (other.collider.name=="Block")){
			bumpTime++;
			// Only the first contact after a reset flips the monster and reverses its speed; later
			// contacts inside the 0.5 s window only raise bumpTime.
			if(bumpTime==1){
				Flip();
				moveSpeed *= -1;
				StartCoroutine("Bump");
			}
		}
		if(other.collider.name=="Player"){
			Player.playerState="Idle";
			UpdateHighScore();
		}
	}
	void OnTriggerEnter2D(Collider2D other) {
		if((other.collider2D.tag=="Wall") || (other.collider2D.name=="Block")){
			bumpTime++;
			if(bumpTime==1){
				Flip();
				moveSpeed *= -1;
				StartCoroutine("Bump");
			}
		}

		if(other.collider2D.name=="Player"){
			Player.playerState="Idle";
			UpdateHighScore();
		}
	}
	/// <summary>
	/// For height, score and total, a current value at or above the record becomes the new record
	/// and is saved; otherwise the record is reloaded from PlayerPrefs.
	/// </summary>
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

	IEnumerator Bump(){
		yield return new WaitForSeconds(.5f);
		bumpTime = 0;
	}
}
