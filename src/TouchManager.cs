/*
 * Converts the pointer to world space each frame and publishes, through static fields, where the
 * last press happened and whether it is still held.
 */
using UnityEngine;

/// <summary>
/// Touch manager.
/// </summary>
public class TouchManager : MonoBehaviour 
{
	private Vector3 touchPosition;

	public static string touchState;
	public static Vector3 touchDownPosition;

	void Start() {
	
	}

	void Update () 
	{
		//Touch for android
		if (Application.platform != RuntimePlatform.Android)
		{
			touchPosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0));
		}
		else if (Input.touchCount > 0)
		{
				touchPosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x,Input.GetTouch(0).position.y,0));
		}

		if (Input.GetKeyDown(KeyCode.Space)) {
			// The Space key quits the application.
			Application.Quit();
		}

		if (Input.GetMouseButtonDown (0)) {
			// The two-argument constructor sets z to 0, so the point lies on the plane used for
			// the 2D raycasts.
			touchDownPosition = new Vector3 (touchPosition.x, touchPosition.y);
			touchState = "TouchDown";
		} else if (Input.GetMouseButtonUp (0)) {
			touchState = "Idle";
		}
	}
}
