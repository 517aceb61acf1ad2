using UnityEngine;
using System.Collections;

/// <summary>
/// Shows one hint pop-up per kind (monster, ladder, crystal) the first time this object's trigger
/// touches one, and keeps it over its target.
/// </summary>
public class Tutorial : MonoBehaviour {

	public GameObject tutorialMonster;
	public GameObject tutorialCrystal;
	public GameObject tutorialLadder;

	private bool tutorialMonsterShown;
	private bool tutorialCrystalShown;
	private bool tutorialLadderShown;

	private GameObject tutorial1;
	private GameObject tutorial2;
	private GameObject tutorial3;

	private GameObject target1;
	private GameObject target2;
	private GameObject target3;

	// Use this for initialization
	void Start () {

		// All three flags start false so each hint can appear once per run until the results
		// screen clears them.
		tutorialCrystalShown = false;
		tutorialLadderShown = false;
		tutorialMonsterShown = false;

	
	}
	
	// Update is called once per frame
	void Update () {

		// Until a hint exists it is looked up by name each frame, so the names set in
		// OnTriggerEnter2D must match these Find strings.
		if (tutorial1 != null) {

			if(target1 != null){
				tutorial1.transform.position = new Vector3(target1.transform.position.x, target1.transform.position.y + 1.5f, target1.transform.position.z);
			}
			else{
				// The target is gone, so the hint goes with it; the field then reads as null and
				// the search resumes next frame.
				DestroyImmediate(tutorial1.gameObject);
			}

		} else {

			tutorial1 = GameObject.Find("TutorialMonster");
		}

		if (tutorial2 != null) {
			
			if(target2 != null){
				// Offsets must equal those used at spawn (1.5, 4.5, 0.5) or the hint jumps on its
				// first frame.
				tutorial2.transform.position = new Vector3(target2.transform.position.x, target2.transform.position.y + 4.5f, target2.transform.position.z);
			}
			else{
				DestroyImmediate(tutorial2.gameObject);
			}
			
		} else {
			
			tutorial2 = GameObject.Find("TutorialLadder");
		}

		if (tutorial3 != null) {
			
			if(target3 != null){
				tutorial3.transform.position = new Vector3(target3.transform.position.x, target3.transform.position.y + 0.5f, target3.transform.position.z);
			}
			else{
				DestroyImmediate(tutorial3.gameObject);
			}
			
		} else {
			
			tutorial3 = GameObject.Find("TutorialCrystal");
		}

		switch (GameManager.gameState)
		{
		// Clearing the flags here lets every hint show again in the next round.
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
		
		// Monster and ladder match by object name, crystal by tag, so renaming a prefab instance
		// stops its hint.
		if (other.collider2D.name == "Monster" && !tutorialMonsterShown) {

			target1 = other.gameObject;

			GameObject c = (GameObject)Instantiate(tutorialMonster, new Vector3(other.transform.position.x, other.transform.position.y + 1.5f, other.transform.position.z), Quaternion.identity);
			c.name = "TutorialMonster";
			tutorialMonsterShown = true;
		} else {

		}

		if (other.collider2D.name == "Ladder" && !tutorialLadderShown) {
			
			target2 = other.gameObject;
			
			GameObject c = (GameObject)Instantiate(tutorialLadder, new Vector3(other.transform.position.x, other.transform.position.y + 4.5f, other.transform.position.z), Quaternion.identity);
			c.name = "TutorialLadder";
			tutorialLadderShown = true;
		} else {
			
		}

		if (other.collider2D.tag == "Crystal" && !tutorialCrystalShown) {
			
			target3 = other.gameObject;
			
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
	/// Removes the given object eight seconds after it is started as a coroutine.
	/// </summary>
	IEnumerator Destroy(GameObject other) {
		yield return new WaitForSeconds(8);
		Object.Destroy(other);
	}
}
