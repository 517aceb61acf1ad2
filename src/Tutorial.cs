/*
 * Shows each of three tutorial hints at most once per round. A hint appears the first time this
 * object's 2D trigger touches a collider named "Monster" or "Ladder", or one tagged "Crystal".
 * OnTriggerEnter2D spawns the hint prefab above the touched object, names it, and records that
 * object as its target. Update then finds the spawned hint by that name and keeps it above its
 * target each frame. When the target is gone, Update destroys the hint. The shown flags are
 * cleared while GameManager.gameState is "ResultScreen", so the hints can appear again in a later
 * round.
 */
using UnityEngine;
using System.Collections;

public class Tutorial : MonoBehaviour {

	public GameObject tutorialMonster;
	public GameObject tutorialCrystal;
	public GameObject tutorialLadder;

	/// <summary>
	/// Set when a hint is spawned, so repeated triggers with the same kind of object spawn nothing
	/// more until the reset in Update.
	/// </summary>
	private bool tutorialMonsterShown;
	private bool tutorialCrystalShown;
	private bool tutorialLadderShown;

	private GameObject monsterHint;
	private GameObject ladderHint;
	private GameObject crystalHint;

	private GameObject monsterTarget;
	private GameObject ladderTarget;
	private GameObject crystalTarget;

	// Use this for initialization
	void Start () {

		tutorialCrystalShown = false;
		tutorialLadderShown = false;
		tutorialMonsterShown = false;

	
	}
	
	// Update is called once per frame
	void Update () {

		// The hint field stays null until GameObject.Find locates the instance named in
		// OnTriggerEnter2D. The height offsets here (1.5, 4.5 and 0.5) match the spawn offsets, so
		// the hint does not jump on its first tracked frame.
		if (monsterHint != null) {

			if(monsterTarget != null){
				monsterHint.transform.position = new Vector3(monsterTarget.transform.position.x, monsterTarget.transform.position.y + 1.5f, monsterTarget.transform.position.z);
			}
			else{
				// The destroyed hint compares equal to null on later frames, so Update goes back
				// to searching by name.
				DestroyImmediate(monsterHint.gameObject);
			}

		} else {

			monsterHint = GameObject.Find("TutorialMonster");
		}

		if (ladderHint != null) {
			
			if(ladderTarget != null){
				ladderHint.transform.position = new Vector3(ladderTarget.transform.position.x, ladderTarget.transform.position.y + 4.5f, ladderTarget.transform.position.z);
			}
			else{
				DestroyImmediate(ladderHint.gameObject);
			}
			
		} else {
			
			ladderHint = GameObject.Find("TutorialLadder");
		}

		if (crystalHint != null) {
			
			if(crystalTarget != null){
				crystalHint.transform.position = new Vector3(crystalTarget.transform.position.x, crystalTarget.transform.position.y + 0.5f, crystalTarget.transform.position.z);
			}
			else{
				DestroyImmediate(crystalHint.gameObject);
			}
			
		} else {
			
			crystalHint = GameObject.Find("TutorialCrystal");
		}

		// The flags are cleared on every frame in which the state is "ResultScreen", not just
		// once.
		switch (GameManager.gameState)
		{
		case "ResultScreen" :
			tutorialCrystalShown = false;
			tutorialLadderShown = false;
			tutorialMonsterShown = false;	
			break;
		default:
			break;
			
		}
	
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		
		// Monster and Ladder are matched by object name, but Crystal by tag. The three checks are
		// independent, so one collider can trigger more than one hint.
		if (other.collider2D.name == "Monster" && !tutorialMonsterShown) {

			monsterTarget = other.gameObject;

			GameObject c = (GameObject)Instantiate(tutorialMonster, new Vector3(other.transform.position.x, other.transform.position.y + 1.5f, other.transform.position.z), Quaternion.identity);
			c.name = "TutorialMonster";
			tutorialMonsterShown = true;
		} else {

		}

		if (other.collider2D.name == "Ladder" && !tutorialLadderShown) {
			
			ladderTarget = other.gameObject;
			
			GameObject c = (GameObject)Instantiate(tutorialLadder, new Vector3(other.transform.position.x, other.transform.position.y + 4.5f, other.transform.position.z), Quaternion.identity);
			c.name = "TutorialLadder";
			tutorialLadderShown = true;
		} else {
			
		}

		if (other.collider2D.tag == "Crystal" && !tutorialCrystalShown) {
			
			crystalTarget = other.gameObject;
			
			GameObject c = (GameObject)Instantiate(tutorialCrystal, new Vector3(other.transform.position.x, other.transform.position.y + 0.5f, other.transform.position.z), Quaternion.identity);
			c.name = "TutorialCrystal";
			tutorialCrystalShown = true;
		} else {
			
		}
	}

	void OnCollisionExit2D(Collision2D other)
	{
	}

	/// <summary>
	/// Waits eight seconds and then destroys the given object when run with StartCoroutine.
	/// Object.Destroy is written out because this method's own name hides the inherited Destroy.
	/// </summary>
	IEnumerator Destroy(GameObject other) {
		yield return new WaitForSeconds(8);
		Object.Destroy(other);
	}
}
