using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the engine stand-in afresh, with PlayerPrefs in a folder of its own.
public class Scene : IDisposable
{
	protected string dataPath;

	public Scene()
	{
		dataPath = Path.Combine(Path.GetTempPath(), "rp3d-tests", Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
		Engine.Reset();
		Resources.assets.Clear();
		Screen.width = 1280;
		Screen.height = 800;
		NG.NGG.SetRatio(1);
	}

	public virtual void Dispose()
	{
		Engine.Reset();
	}

	static public void Frames(int count = 1, float deltaTime = 1 / 30f)
	{
		for(int i = 0; i < count; i++)
		{
			Engine.Frame(deltaTime);
		}
	}

	static public bool Drew(string what)
	{
		return Engine.drawn.Any(d => d.what == what);
	}

	static public Rect Where(string what)
	{
		return Engine.drawn.First(d => d.what == what).rect;
	}

	// Taps the middle of what the last frame drew under that name, then runs the tap's frame and one more.
	static public void TapOn(string what, int index = 0)
	{
		Rect r = Engine.drawn.Where(d => d.what == what).ElementAt(index).rect;
		Engine.Tap(r.x + r.width / 2, r.y + r.height / 2);
		Frames(2);
	}
}

// Draws one NG element a frame, as a screen's OnGUI does.
public class Host : MonoBehaviour
{
	public NGElement element;

	void OnGUI()
	{
		element.Draw();
	}

	static public Host Draw(NGElement element)
	{
		Host host = new GameObject("Host").AddComponent<Host>();
		host.element = element;
		Scene.Frames();
		return host;
	}
}

// The menu scene as the example builds it, on one Main Camera object.
public class MenuScene : Scene
{
	protected GameObject camera;
	protected MainGUI gui;

	protected void Start()
	{
		camera = Program.BuildMenuScene();
		gui = camera.GetComponent<MainGUI>();
		Program.Settle();
	}

	// A player whose nick is kept goes from the login screen straight to the main menu as a guest.
	protected void StartAtMainMenu()
	{
		if(PlayerPrefs.GetString("Nick").Length == 0)
		{
			PlayerPrefs.SetString("Nick", "kim");
		}
		Start();
		TapOn("Login/originalLogin_bttn_Guest_001");
		Assert.Equal(MainGUI.GUIMode.MAIN_MENU, gui.GetMode());
		Frames();
	}

	static public int Count(string what)
	{
		return Engine.drawn.Count(d => d.what == what);
	}
}
