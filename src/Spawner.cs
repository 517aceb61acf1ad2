/*
 * Builds the level from random prefabs. When play starts, it places one piece at each start point,
 * then adds one at spawnPoint whenever a Level-tagged collider leaves this object's trigger. Every
 * Level-tagged object is destroyed on the result screen and when returning to the menu.
 */
using UnityEngine;

/// <summary>
/// Level spawner.
/// </summary>
public class Spawner : MonoBehaviour 
{
	public GameObject[] levels;
	/// <summary>
	/// Gates the two opening pieces so they are made once per run; clearing the level sets it
	/// again.
	/// </summary>
	private bool firstSpawn;

	public Transform spawnPoint;
	public Transform startPoint1;
	public Transform startPoint2;

	void Start() 
	{
		firstSpawn = true;
	}

	void Update () 
	{
		switch (GameManager.gameState) 
		{
		case "MenuScreen":
			break;
		case "GameScreen":
			if (firstSpawn)
			{
				GenerateLevel(startPoint1.position);
				GenerateLevel(startPoint2.position);
				firstSpawn = false;
			}
			break;
		case "GameToMenu":
			// This script also finishes the return to the menu: after clearing, it sets
			// "MenuScreen" itself.
			GameObject[] clones = GameObject.FindGameObjectsWithTag("Level");		
			for(int i = 0; i < clones.Length; i++)
			{
				if(clones[i] != null)
				{
					Destroy(clones[i]);
				}
			}
			firstSpawn = true;
			GameManager.gameState = "MenuScreen";
			break;
		case "ResultScreen":
			// This runs every frame the result screen is showing, so it also clears any piece
			// spawned after the run ended.
			GameObject[] oldClones = GameObject.FindGameObjectsWithTag("Level");		
			for(int i = 0; i < oldClones.Length; i++)
			{
				if(oldClones[i] != null)
				{
					Destroy(oldClones[i]);
				}
			}
			firstSpawn = true;
			break;
		}
	}

	void OnTriggerExit2D (Collider2D other)
	{
		if (other.collider2D.tag == "Level")
		{
			GenerateLevel(spawnPoint.position);
		}
	}

	void GenerateLevel(Vector3 spawnPosition)
	{	
		// The integer overload excludes the upper bound: with 3 prefabs the index is 0, 1 or 2,
		// and levels must hold at least one prefab.
		int levelIndex = Random.Range(0, levels.Length);

		GameObject level = Instantiate(levels[levelIndex], spawnPosition, Quaternion.identity) as GameObject;
		level.transform.parent = transform;
	}

}
