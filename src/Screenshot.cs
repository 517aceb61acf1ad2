/*
 * Captures the whole screen once the frame has rendered and saves it as a PNG in the app's
 * persistent data folder. It then hands that file and a share message to Android through Java
 * interop, as an ACTION_SEND intent started on the current Unity activity. Calling takeScreenshot
 * starts the coroutine that does all of this.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;

public class Screenshot : MonoBehaviour {

	public string destinationFolder = "Ixdeza";
	public string shareText = "aku dapet segini! kamu dapet berapa??";
	public string url = "http://studio.example";
	
	IEnumerator shareScreenshot() {
		
		// ReadPixels must run after rendering has finished, or it would copy an incomplete frame.
		yield return new WaitForEndOfFrame();
		
		var screenshotTex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
		
		screenshotTex.ReadPixels(new Rect(0,0,Screen.width, Screen.height), 0, 0);
		screenshotTex.Apply();
		var dataToSave = screenshotTex.EncodeToPNG();
		Destroy(screenshotTex);
		// destinationFolder is used as a file-name prefix, not as a subfolder. The name is the
		// prefix followed directly by the time and then the day-month-year, with no separator.
		var destination = Path.Combine(Application.persistentDataPath, destinationFolder + DateTime.Now.ToString("HHmmss-dd-MM-yyyy") + ".png");
		var textShare = shareText + url;
		File.WriteAllBytes(destination, dataToSave);
		
		var intentClass = new AndroidJavaClass("android.content.Intent");
		var intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		
		var uriClass = new AndroidJavaClass("android.net.Uri");
		var uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), textShare);
		intentObject.Call<AndroidJavaObject>("setType", "image/png");
		
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("startActivity", intentObject);
		
		// Waits one second after the share activity starts before logging.
		yield return new WaitForSeconds(1);
		Debug.Log("share complete");
		
	}
	
	public void takeScreenshot()
	{
		StartCoroutine(shareScreenshot());
	}
}
