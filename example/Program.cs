/*
 * Drives the game from the console, one typed command per line, after registering the scenes,
 * loading Splash and running 2.5 seconds of frames. Each command ends by running frames through
 * Run, which prints every change of GameManager.gameState against the shared state variable.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// The example host: does the engine's part for the game from the Splash scene on, one typed command a line.
CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
Scenes.Register();
Host.Load("Splash");
// Starting from null makes the first frame print whatever state the game starts in.
string state = null;
Run(2.5f);
string line;
while (!Host.quit && (line = Console.ReadLine()) != null)
{
	string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	// Rejoining the split words lets extra spaces still match "key space" and "show".
	string command = string.Join(" ", word);
	if (word.Length == 3 && word[0] == "tap")
	{
		Host.Press(float.Parse(word[1]), float.Parse(word[2]));
		// A press sets mouseDown for one frame, and Step turns it into mouseUp the next, so two
		// frames let both be seen.
		Run(2 * Time.deltaTime);
	}
	else if (word.Length == 2 && word[0] == "wait") Run(float.Parse(word[1]));
	else if (command == "key space")
	{
		Host.Key(KeyCode.Space);
		Run(Time.deltaTime);
	}
	else if (command == "show") Show();
	else if (command != "") Console.WriteLine("commands: tap X Y, wait S, key space, show");
}

// Runs frames for that many seconds of game time, printing each change of the game state.
void Run(float seconds)
{
	// At 0.02 seconds a frame, "wait 1" runs 50 frames.
	for (int i = 0; i < Math.Round(seconds / Time.deltaTime) && !Host.quit; i++)
	{
		Host.Step();
		if (GameManager.gameState != state) Console.WriteLine("state " + (state = GameManager.gameState));
	}
}

void Show()
{
	Console.WriteLine("state {0} speed {1:0.00} height {2} score {3} total {4} bests {5} {6} {7} player {8}", GameManager.gameState, GameManager.gameSpeed,
		GameManager.height, GameManager.score, GameManager.totalScore, GameManager.heightHighscore, GameManager.scoreHighscore, GameManager.totalHighscore, Player.playerState);
	foreach (GameObject g in Host.objects.Where(o => o.activeInHierarchy))
	{
		Animator animator = g.GetComponent<Animator>();
		// An animation clip takes precedence over an Animator trigger.
		string animation = g.animation != null ? g.animation.clip : animator != null ? animator.trigger : null;
		Console.WriteLine("  {0} {1}{2}{3}", g.name, g.transform.position, animation != null ? " animation " + animation : "",
			g.light != null ? " light " + g.light.intensity.ToString("0.00") : "");
	}
}
