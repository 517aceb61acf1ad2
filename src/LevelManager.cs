/*
 * Spawns a random number of crystals at random spawn points once at start, and parents each
 * crystal to this object.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {

	public GameObject[] crystals;
	public Transform[] spawnPoint;
	public int maxCrystal;
	private int prevPos;

	void Start () {
		// Integer Random.Range excludes its upper bound, so a maxCrystal of 3 gives 0 to 3
		// crystals.
		int jumlahCrystal = Random.Range(0, maxCrystal+1);
		for(int i =0;i<jumlahCrystal;i++){
			SpawnCrystal();
		}
	}

	void Update () {
	
	}

	void SpawnCrystal(){
		int crystalIndex = Random.Range(0, crystals.Length);
		int spawnIndex = Random.Range(0, spawnPoint.Length);
		// Re-rolls by recursion when the point matches the previous spawn; with only one point,
		// repeats are allowed.
		if(prevPos==spawnIndex && spawnPoint.Length > 1){
			SpawnCrystal();
		}else{
			GameObject crystal;
			crystal = Instantiate(crystals[crystalIndex], spawnPoint[spawnIndex].position, Quaternion.identity) as GameObject;
			crystal.transform.parent = this.transform;
			prevPos = spawnIndex;
		}
	}
}
