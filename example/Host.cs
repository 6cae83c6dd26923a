using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The engine's part and no more: registers the scenes, loads Splash, runs frames at 30 a second
/// and carries out typed commands. The tests drive the same class.
/// </summary>
public class Host
{
	/// <summary>
	/// Options come in name and value pairs; unknown names and an unpaired last name are ignored.
	/// "--screen" takes WIDTHxHEIGHT, such as 1280x720.
	/// </summary>
	public Host(params string[] options)
	{
		Engine.Reset();
		Application.platform = RuntimePlatform.WindowsPlayer;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Screen.width = 960;
		Screen.height = 640;
		PlayerPrefs.path = "PlayerPrefs.txt";
		TouchScreenKeyboard.current = null;
		for(int i = 0; i + 1 < options.Length; i += 2)
		{
			if(options[i] == "--platform" && options[i + 1] == "android")
				Application.platform = RuntimePlatform.Android;
			else if(options[i] == "--screen")
			{
				string[] size = options[i + 1].Split('x');
				Screen.width = int.Parse(size[0]);
				Screen.height = int.Parse(size[1]);
			}
			else if(options[i] == "--prefs")
				PlayerPrefs.path = options[i + 1];
		}
		Engine.scenes["Splash"] = Scenes.Splash;
		Engine.scenes["Menu"] = Scenes.Menu;
		Engine.scenes["InGame"] = Scenes.InGame;
		Engine.sceneLoaded = name => Console.WriteLine("scene " + name + " loaded");
		Engine.LoadScene("Splash");
	}

	public void Frames(int count)
	{
		for(int i = 0; i < count; i++)
			Engine.Frame();
	}

	static string Path(GameObject go)
	{
		Transform parent = go.transform.parent;
		return (parent == null ? "" : Path(parent.gameObject) + "/") + go.name;
	}

	/// <summary>
	/// The newest active object whose path ends with NAME or A/B, a copy's "(Clone)" left out.
	/// </summary>
	public static GameObject Find(string path)
	{
		// Walks from the end because each new GameObject is appended to Engine.objects, so a copy
		// made later wins over an older one with the same path.
		for(int i = Engine.objects.Count - 1; i >= 0; i--)
		{
			GameObject go = Engine.objects[i];
			// The leading slashes make only whole names match: "Back/Button" finds
			// HighScoreScreen/Back/Button, but "ack/Button" finds nothing.
			if(go.activeInHierarchy && ("/" + Path(go).Replace("(Clone)", "")).EndsWith("/" + path))
				return go;
		}
		return null;
	}

	/// <summary>
	/// Carries out one command; false after quit.
	/// </summary>
	public bool Run(string line)
	{
		int comment = line.IndexOf('#');
		string text = comment >= 0 ? line.Substring(0, comment) : line;
		string[] words = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if(words.Length == 0)
			return true;
		switch(words[0])
		{
		case "wait":
			// Seconds at 30 frames each, so "wait 0.5" runs 15 frames.
			Frames((int)Math.Round(Number(words[1]) * 30));
			break;
		case "tap":
			GameObject target = Find(words[1]);
			if(target == null)
			{
				Console.WriteLine("no active object " + words[1]);
				break;
			}
			// Objects under IxlaVelShare are seen by the share camera and all others by the GUI
			// camera. The tap then spans two frames, held and released.
			bool shared = target.transform.root.gameObject.name == "IxlaVelShare";
			Camera cam = GameObject.FindWithTag(shared ? "Sharecam" : IxlaVel.Gaming.Engine.Tags.GUI_CAM).camera;
			Input.mousePosition = cam.WorldToScreenPoint(target.transform.position);
			Button(true);
			Button(false);
			break;
		case "press":
			Button(true);
			break;
		case "release":
			Button(false);
			break;
		case "drag":
			Input.mouseHeld = true;
			// words[1] and words[2] are the move per frame and words[3] the seconds, so "drag 2 0
			// 1" moves 60 pixels right over 30 frames and then releases.
			for(int i = (int)Math.Round(Number(words[3]) * 30); i > 0; i--)
			{
				Input.mousePosition += new Vector3(Number(words[1]), Number(words[2]), 0);
				Engine.Frame();
			}
			Button(false);
			break;
		case "pad":
			GameObject pad = GameObject.Find(words[1] == "left" ? "LeftTouchPad" : "RightTouchPad");
			if(pad == null)
				break;
			Joystick stick = pad.GetComponent<Joystick>();
			// "up" lifts the finger and centres the stick; otherwise words[2] and words[3] are x
			// and y.
			stick.isFingerDown = words[2] != "up";
			stick.position = stick.isFingerDown ? new Vector2(Number(words[2]), Number(words[3])) : Vector2.zero;
			break;
		case "type":
			TouchScreenKeyboard keyboard = TouchScreenKeyboard.current;
			if(keyboard == null || !keyboard.active)
			{
				Console.WriteLine("no keyboard is open");
				break;
			}
			// Taken from the text rather than from words so that inner spaces survive. One frame
			// sees the text while the keyboard is open, and the next sees it closed and done.
			keyboard.text = text.Substring(text.IndexOf("type") + 4).Trim();
			Engine.Frame();
			keyboard.active = false;
			keyboard.done = true;
			Engine.Frame();
			break;
		case "net":
			Application.internetReachability = words[1] == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
			break;
		case "show":
			foreach(GameObject go in Engine.objects.ToArray())
			{
				string path = Path(go);
				if(!go.activeInHierarchy || (words.Length > 1 && !("/" + path.Replace("(Clone)", "") + "/").Contains("/" + words[1] + "/")))
					continue;
				Renderer r = go.renderer;
				exSpriteFont label = go.GetComponent<exSpriteFont>();
				Console.WriteLine(path + " " + go.transform.position
					+ (r != null && r.material.mainTexture != null ? " texture " + r.material.mainTexture.name : "")
					+ (label != null ? " text \"" + label.text + "\"" : ""));
			}
			break;
		case "quit":
			return false;
		default:
			Console.WriteLine("unknown command " + words[0]);
			break;
		}
		return true;
	}

	static float Number(string word)
	{
		// Invariant culture, so "0.5" parses the same in every locale.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static void Button(bool held)
	{
		Input.mouseHeld = held;
		Engine.Frame();
	}
}
