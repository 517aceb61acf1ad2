/*
 * Lights the player with the scene object named "Player Light": intensity is set to 2 on the menu
 * and result screens, fades during play, and returns to 2 when the player touches a Battery.
 */
using UnityEngine;

/// <summary>
/// Player light.
/// </summary>
public class PlayerLight : MonoBehaviour 
{
	GameObject lightSource;

	void Start() 
	{
		lightSource = GameObject.Find("Player Light");
	}

	void Update () 
	{
		switch (GameManager.gameState) 
		{
		case "MenuScreen":
			lightSource.light.intensity = 2;
			break;
		case "GameScreen":
			// The fade is per frame, not per second: going from 2 to 0 takes 2000 frames, about 33
			// seconds at 60 fps.
			lightSource.light.intensity -= .001f;
			break;
		case "ResultScreen":
			lightSource.light.intensity = 2;
			break;
		}
	}

	void OnCollisionEnter2D(Collision2D other)
	{
		if (other.collider.tag == "Battery")
		{
			Destroy(other.gameObject);
			lightSource.light.intensity = 2;
		}
	}
}
