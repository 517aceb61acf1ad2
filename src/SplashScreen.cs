/*
 * Starts ad loading and the splash animation, then loads the "Game" scene once more than two
 * seconds have passed.
 */
using UnityEngine;

/// <summary>
/// Splash screen.
/// </summary>
public class SplashScreen: MonoBehaviour 
{
	public GameObject splashIxdeza;
	public GameObject splashGits;

	float tmpTime;
	float time = 2;

	void Start() 
	{
		AdManager.Instance.LoadAds();
		
		splashIxdeza.animation.Play("SplashIxdeza");
	}

	void Update() 
	{
		if (tmpTime > time)
		{
			Application.LoadLevel("Game");
		}
		else
		{
			tmpTime += Time.deltaTime;
		}
	}
}
