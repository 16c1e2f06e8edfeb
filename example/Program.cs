// Starts the game and plays it as a user would, from the main menu to level 1 won. The engine's
// own log (Debug.Log) is silenced; each step prints one line, errors still go to stderr.
using System;
using System.IO;
using UnityEngine;

// Keeps the real console writer in steps, then drives the engine frame by frame through Frames and
// Click and checks the game's state between steps. The exit code is 0 only when the success dialog
// ends up active.
var steps = Console.Out;
// Debug.Log prints through Console.WriteLine, which is why every step line goes through steps
// instead.
Console.SetOut(TextWriter.Null);
Scenes.Register();

void Frames(float seconds, int count = 1)
{
	for (int i = 0; i < count; i++) Engine.Frame(seconds);
}

void Loaded() { steps.WriteLine("Scene " + Application.loadedLevel + " loaded"); }

void Click(string name)
{
	Scenes.Click(Camera.main ?? GameObject.FindWithTag("MainCamera").GetComponent<Camera>(), GameObject.Find(name));
	Frames(0.1f);
	steps.WriteLine("Clicked " + name);
}

Application.LoadLevel(0);
// A load happens at the end of a frame, so the first frame builds scene 0 and the second runs its
// scripts' Start and Update.
Frames(0.1f, 2);
Loaded();
Click("play");
Frames(0.1f);
Loaded();
Click("level1");
Frames(0.1f);
Loaded();
Click("startboard");
Frames(0.1f, 2);
var mainCam = GameObject.FindWithTag("MainCamera");
steps.WriteLine("Timer running: " + mainCam.GetComponent<TimeController>().enabled + ", time " + GameObject.Find("time").GetComponent<TextMesh>().text);

mainCam.SendMessage("carConvertion");
steps.WriteLine("Took the car: " + GameObject.Find("car1").activeSelf);
// Nothing drives the car to des1Cube, so sending OnTriggerEnter with the cube's collider calls the
// arrival handler directly.
GameObject.Find("car1").SendMessage("OnTriggerEnter", GameObject.Find("des1Cube").GetComponent<Collider>());
Frames(0.1f);
steps.WriteLine("des1Cube reached: now the robot " + mainCam.GetComponent<JoystickEvent>().roboot.name + ", camera at " + mainCam.transform.position);

mainCam.SendMessage("carConvertion");
steps.WriteLine("Took the bike: " + GameObject.Find("bike").activeSelf);
GameObject.Find("bike").SendMessage("OnTriggerEnter", GameObject.Find("des2Cube").GetComponent<Collider>());
float waited = 0;
var success = mainCam.GetComponent<GameDialogs>().success;
// Polls in 0.25 s frames, at most 20 of them, since the dialog may appear only after a timed wait.
while (!success.activeSelf && waited < 5)
{
	Frames(0.25f);
	waited += 0.25f;
}
steps.WriteLine("des2Cube reached: success dialog " + (success.activeSelf ? "shown" : "not shown") + " after " + waited + " s");
steps.WriteLine("PlayerPrefs LevelOpen " + PlayerPrefs.GetInt("LevelOpen"));
return success.activeSelf ? 0 : 1;
