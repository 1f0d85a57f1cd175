// The start: plays the engine's part for the menu scene. It builds the scene's objects, runs frames
// on a 1280x800 screen, reads commands from standard input (tap X Y, type TEXT, wait SECONDS) and,
// after each, prints what the last frame drew.
using System;
using System.Globalization;
using System.Threading;
using UnityEngine;

public class Program
{
	/// <summary>
	/// The menu scene: one "Main Camera" object with the game's components, and the asset references
	/// the scene sets.
	/// </summary>
	static public GameObject BuildMenuScene()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<MainGUI>();
		camera.AddComponent<GameController>();
		camera.AddComponent<OilManager>();
		camera.AddComponent<GUILogin>();
		camera.AddComponent<GUICreateID>();
		// Enabled by MainGUI when its screen opens, so that it starts with the nick kept by then.
		camera.AddComponent<GUICreatePW>().enabled = false;
		camera.AddComponent<GUIMenu>();
		camera.AddComponent<GUIShop>();
		camera.AddComponent<GUIRank>().skin = new GUISkin();
		camera.AddComponent<GUICredit>();
		camera.AddComponent<GoogleIABEventListener>();
		camera.AddComponent<TutorialTrigger>();
		return camera;
	}

	/// <summary>
	/// Runs frames until no web request or plug-in message is out, and two more.
	/// </summary>
	static public void Settle()
	{
		for(int quiet = 0, i = 0; quiet < 2 && i < 3000; i++)
		{
			Engine.Frame();
			if(Engine.Busy)
			{
				quiet = 0;
				Thread.Sleep(2);
			}
			else
			{
				quiet++;
			}
		}
	}

	static void Main()
	{
		BuildMenuScene();
		Settle();
		Print();
		string line;
		while((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ');
			Console.WriteLine("> " + line.Trim());
			if(words[0] == "tap" && words.Length == 3)
			{
				Engine.Tap(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
			}
			else if(words[0] == "type")
			{
				if(!Engine.Type(line.Trim().Substring(4).Trim()))
				{
					Console.WriteLine("no on-screen keyboard is open");
				}
			}
			else if(words[0] == "wait" && words.Length == 2)
			{
				for(float t = float.Parse(words[1], CultureInfo.InvariantCulture); 0 < t; t -= 1)
				{
					Engine.Frame(Math.Min(1, t));
				}
			}
			else
			{
				Console.WriteLine("commands: tap X Y | type TEXT | wait SECONDS");
				continue;
			}
			Settle();
			Print();
		}
	}

	static void Print()
	{
		Console.WriteLine("-- drawn --");
		foreach(Drawn d in Engine.drawn)
		{
			Console.WriteLine("  " + d);
		}
	}
}
