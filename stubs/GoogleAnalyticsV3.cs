// Stand-in for the Google Analytics plug-in: a screen logged is printed, not sent.
using System;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public void LogScreen(string title) { Console.WriteLine("analytics screen " + title); }
}
