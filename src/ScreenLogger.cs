using UnityEngine;


public class ScreenLogger : MonoBehaviour {

	public GoogleAnalyticsV3 googleAnalytic;
	public string screenName = "hello";

	// Use this for initialization
	void Start () {
		// Logs once when this object starts, not on later re-enables.
		googleAnalytic.LogScreen(screenName);
	
	}
	
	// Update is called once per frame
	void Update () {

	}
}
