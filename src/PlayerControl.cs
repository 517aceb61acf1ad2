/*
 * Drives all screen taps: each frame it reads the shared GameManager.gameState string and raycasts
 * at the static TouchManager.touchDownPosition to find the pressed collider by name or tag. A menu
 * button plays its press animation and sound, then a coroutine waits half a second before writing
 * a new state string, toggling mute, or opening a page. On the game screen, while Player is Idle,
 * a held touch on a ladder, crystal or battery sets Player's climb flags and switches it to Move.
 * While Player is Move, the touch position is pinned to the saved target.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Player control.
/// </summary>
public class PlayerControl : MonoBehaviour 
{
	/// <summary>
	/// Target saved when a move starts; while Player is Move it is written back into
	/// TouchManager.touchDownPosition every frame, so later taps do not redirect the player.
	/// </summary>
	private Vector3 tempTouchDownPosition;

	private AudioSource buttonAudioSource;
	public AudioClip buttonSfx;

	public GameObject error;
	public GameObject buttonMute1;
	public GameObject buttonMute2;
	public GameObject resultButtonMute1;
	public GameObject resultButtonMute2;

	bool creatingFile;

	void Start() 
	{
		// One-shot press sounds play on an AudioSource added to the scene object named
		// "ButtonSound".
		buttonAudioSource = GameObject.Find("ButtonSound").AddComponent("AudioSource") as AudioSource;
	}

	void Update () 
	{
		switch (GameManager.gameState) 
		{
		case "MenuScreen":
			//Play
			if (Input.GetMouseButtonDown (0)) 
			{
				RaycastHit2D hit;
				// A zero-length direction makes the raycast test only the touched point, returning
				// the collider under it.
				hit = Physics2D.Raycast (TouchManager.touchDownPosition, Vector2.zero);
				if (hit.collider != null) 
				{
					if (hit.collider.name == "ButtonPlay")
					{
						// Play switches state at once; the other buttons wait for their coroutine.
						GameManager.gameState = "PreGame";
						hit.collider.animation.Play("ButtonPressed");
						buttonAudioSource.PlayOneShot(buttonSfx);
					}
					if (hit.collider.name == "ButtonCredit")
					{
						hit.collider.animation.Play("ButtonPressed");
						buttonAudioSource.PlayOneShot(buttonSfx);
						StartCoroutine(ButtonCreditDelay());
					}
					if (hit.collider.name == "ButtonMute1")
					{
						hit.collider.animation.Play("ButtonPressed");
						buttonAudioSource.PlayOneShot(buttonSfx);
						StartCoroutine(ButtonMuteOnDelay());
					}
					if (hit.collider.name == "ButtonMute2")
					{
						hit.collider.animation.Play("ButtonPressed");
						buttonAudioSource.PlayOneShot(buttonSfx);
						StartCoroutine(ButtonMuteOffDelay());
					}
				} 
				else 
				{
				}
			}
			break;
		case "GameScreen":
			//Idle and Move
			if (TouchManager.touchState == "TouchDown") 
			{
				RaycastHit2D hit;
				hit = Physics2D.Raycast (TouchManager.touchDownPosition, Vector2.zero);
				// Pause reacts only on the press frame, but the movement logic below runs every
				// frame the touch stays down.
				if (Input.GetMouseButtonDown(0) && hit.collider != null)
				{
					if (hit.collider.name == "ButtonPause")
					{
						hit.collider.animation.Play("ButtonPressed1");
						buttonAudioSource.PlayOneShot(buttonSfx);
						StartCoroutine(ButtonPauseDelay());
					}
				}
				else
				{
				}

				if (Player.playerState == "Idle")
				{
					if (hit.collider != null) 
					{
						if (hit.collider.name == "Ladder") 
						{
							//To Stay on x coordinate 
							TouchManager.touchDownPosition = new Vector3(hit.transform.position.x, TouchManager.touchDownPosition.y, TouchManager.touchDownPosition.z);
							tempTouchDownPosition = TouchManager.touchDownPosition;

							//Climb Up
							if (hit.transform.position.y > transform.position.y)
							{
								// A ladder accepts climbing up only if it is less than 5 units
								// above; with the player at y 0, a ladder at y 3 starts a climb,
								// one at y 7 plays "LadderWrong" and spawns the error marker.
								if (hit.transform.position.y < transform.position.y+5)
								{
									Player.climbUp = true;
									Player.climbDown = false;
									Player.playerState = "Move";
									hit.collider.gameObject.animation.Play("LadderRight");
								}
								else 
								{
									hit.collider.gameObject.animation.Play("LadderWrong");
									Instantiate (error, TouchManager.touchDownPosition, Quaternion.identity);
								}
							}
							//Climb Down
							else if (hit.transform.position.y > transform.position.y-6.5f)
							{
									Player.climbUp = false;
									Player.climbDown = true;
									Player.playerState = "Move";
									hit.collider.gameObject.animation.Play("LadderRight");
							}
							else 
							{
								hit.collider.gameObject.animation.Play("LadderWrong");
								Instantiate (error, TouchManager.touchDownPosition, Quaternion.identity);
							}
						}
						else if (hit.collider.tag == "Crystal" || hit.collider.tag == "Battery")
						{
							// Crystals and batteries give a horizontal walk: both climb flags are
							// cleared.
							TouchManager.touchDownPosition = new Vector3(hit.transform.position.x, TouchManager.touchDownPosition.y, TouchManager.touchDownPosition.z);
							tempTouchDownPosition = TouchManager.touchDownPosition;
							Player.climbUp = false;
							Player.climbDown = false;
							Player.playerState = "Move";
						}
						else
						{
						}
					}
					else
					{
						if (Input.GetMouseButtonDown(0))
						{
							// Tapping empty space marks an error only on the press frame, not for
							// every held frame.
							Instantiate(error, TouchManager.touchDownPosition, Quaternion.identity);
						}
					}
				}
				else if (Player.playerState == "Move")
				{
					TouchManager.touchDownPosition = new Vector3(tempTouchDownPosition.x, tempTouchDownPosition.y, tempTouchDownPosition.z);
				}
			}

			break;
		case "CreditScreen":
			//CreditSceen Button Presses
			if (Input.GetMouseButtonDown (0)) 
			{
				RaycastHit2D hit;
				hit = Physics2D.Raycast (TouchManager.touchDownPosition, Vector2.zero);
				// With nothing hit, break leaves the whole switch for this frame.
				if (hit.collider == null) break;
				if (hit.collider.name == "ButtonFb")
				{
					hit.collider.animation.Play("ButtonPressed");
					buttonAudioSource.PlayOneShot(buttonSfx);
					StartCoroutine(ButtonFBDelay());
				}
				if (hit.collider.name == "ButtonTwitter")
				{
					hit.collider.animation.Play("ButtonPressed");
					buttonAudioSource.PlayOneShot(buttonSfx);
					StartCoroutine(ButtonTwitterDelay());
				}
				if (hit.collider.name == "ButtonWeb")
				{
					hit.collider.animation.Play("ButtonPressed");
					buttonAudioSource.PlayOneShot(buttonSfx);
					StartCoroutine(ButtonWebDelay());
				}
				if (hit.collider.name == "ButtonExit")
				{
					hit.collider.animation.Play("ButtonPressed");
					buttonAudioSource.PlayOneShot(buttonSfx);
					StartCoroutine(ButtonCreditBackDelay());
				}
			}
			break;
		case "PauseScreen":
			if (Input.GetMouseButtonDown (0))
			{
				RaycastHit2D hit;
				hit = Physics2D.Raycast(TouchManager.touchDownPosition, Vector2.zero);
				if (hit.collider == null) break;
				if (hit.collider.name == "ButtonResume")
				{
					hit.collider.animation.Play("ButtonPressed1");
					buttonAudioSource.PlayOneShot(buttonSfx);
					StartCoroutine(ButtonResumeDelay());
				}
				if (hit.collider.name == "ButtonExit")
				{
					hit.collider.animation.Play("ButtonPressed1");
					buttonAudioSource.PlayOneShot(buttonSfx);
					StartCoroutine(ButtonQuitDelay());
				}
			}
			break;
		case "ResultScreen":
			if (Input.GetMouseButtonDown (0)) 
			{
				RaycastHit2D hit;
				hit = Physics2D.Raycast (TouchManager.touchDownPosition, Vector2.zero);
				if (hit.collider == null) break;
				if (hit.collider.name == "ButtonPlay")
				{
					// Here the names form an else-if chain, so at most one branch runs per tap.
					StartCoroutine(ButtonPlayDelay());
					hit.collider.animation.Play("ButtonPressed");
					buttonAudioSource.PlayOneShot(buttonSfx);
				}
				else if (hit.collider.name == "ButtonExit")
				{
					StartCoroutine(ButtonExitDelay());
					hit.collider.animation.Play("ButtonPressed2");
					buttonAudioSource.PlayOneShot(buttonSfx);
				}
				else if (hit.collider.name == "ButtonLike")
				{
					StartCoroutine(ButtonLikeDelay());
					hit.collider.animation.Play("ButtonPressed2");
					buttonAudioSource.PlayOneShot(buttonSfx);
				}
				else if (hit.collider.name == "ButtonMute1")
				{
					hit.collider.animation.Play("ButtonPressed2");
					buttonAudioSource.PlayOneShot(buttonSfx);
					StartCoroutine(ButtonMuteOnDelay());
				}
				else if (hit.collider.name == "ButtonMute2")
				{
					hit.collider.animation.Play("ButtonPressed2");
					buttonAudioSource.PlayOneShot(buttonSfx);
					StartCoroutine(ButtonMuteOffDelay());
				}
				else if (hit.collider.name == "ButtonShare")
				{
					hit.collider.animation.Play("ButtonPressed2");
					buttonAudioSource.PlayOneShot(buttonSfx);
					StartCoroutine(ButtonShareDelay());
				}
			}
			break;
		}
	}

	/// <summary>
	/// Each delay coroutine waits 0.5 seconds so the press animation and sound can play before the
	/// state or setting changes.
	/// </summary>
	IEnumerator ButtonCreditDelay()
	{
		yield return new WaitForSeconds(.5f);
		GameManager.gameState = "CreditEnter";
	}

	/// <summary>
	/// Hides the first of each mute-button pair and shows the second, on both the menu and result
	/// screens, then pauses and silences all audio; the press sound has already started before this
	/// runs.
	/// </summary>
	IEnumerator ButtonMuteOnDelay()
	{
		yield return new WaitForSeconds(.5f);
		resultButtonMute1.SetActive(false);
		resultButtonMute2.SetActive(true);
		buttonMute1.SetActive(false);
		buttonMute2.SetActive(true);
		AudioListener.pause = true;
		AudioListener.volume = 0;
	}

	IEnumerator ButtonLikeDelay()
	{
		yield return new WaitForSeconds(.5f);
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.lavarunner");
	}
	
	/// <summary>
	/// Reverses the mute: shows the first button of each pair and restores audio to full volume.
	/// </summary>
	IEnumerator ButtonMuteOffDelay()
	{
		yield return new WaitForSeconds(.5f);
		resultButtonMute1.SetActive(true);
		resultButtonMute2.SetActive(false);
		buttonMute1.SetActive(true);
		buttonMute2.SetActive(false);
		AudioListener.pause = false;
		AudioListener.volume = 1;
	}

	IEnumerator ButtonCreditBackDelay()
	{
		yield return new WaitForSeconds(.5f);
		GameManager.gameState = "CreditBack";
	}

	IEnumerator ButtonPlayDelay()
	{
		yield return new WaitForSeconds(.5f);
		GameManager.gameState = "Retry";
	}
	
	IEnumerator ButtonExitDelay()
	{
		yield return new WaitForSeconds(.5f);
		GameManager.gameState = "MenuScreen";
	}

	IEnumerator ButtonPauseDelay()
	{
		yield return new WaitForSeconds(.5f);
		GameManager.gameState = "PauseScreen";
	}

	IEnumerator ButtonResumeDelay()
	{
		yield return new WaitForSeconds(.5f);
		GameManager.gameState = "GameScreen";
	}

	IEnumerator ButtonQuitDelay()
	{
		yield return new WaitForSeconds(.5f);
		// "GameToMenu" is handled by Spawner, which clears the level pieces and then sets
		// "MenuScreen".
		GameManager.gameState = "GameToMenu";
	}

	IEnumerator ButtonShareDelay()
	{
		yield return new WaitForSeconds(.5f);
					// Needs a Screenshot component on this same GameObject.
					gameObject.GetComponent<Screenshot>().takeScreenshot();
	}

	IEnumerator ButtonFBDelay()
	{
		yield return new WaitForSeconds(.5f);
		// Opens an external web page in the device browser.
		Application.OpenURL("https://www.facebook.com/examplestudio");
	}
	
	IEnumerator ButtonTwitterDelay()
	{
		yield return new WaitForSeconds(.5f);
		Application.OpenURL("https://twitter.com/examplestudiogames");
	}
	
	IEnumerator ButtonWebDelay()
	{
		yield return new WaitForSeconds(.5f);
		Application.OpenURL("http://www.studio.example/");
	}
}
