using UnityEngine;

/// <summary>
/// On the "Main Camera" object: the chosen play mode (theme), the themes' data and records kept in
/// PlayerPrefs, and the loading of stages.
/// </summary>
public class GameController : MonoBehaviour {
	public enum GameMode
	{
		EASY,
		NORMAL,
		CHALLENGE,
		MASTER,
		MASTERS
	}

	/// <summary>
	/// name prefixes the theme's PlayerPrefs keys ("<name>Award N", "<name>Lap Time N");
	/// themeNumber is the server's number of the theme.
	/// </summary>
	public class ThemeData
	{
		public string name;
		public int themeNumber;
		public int maxStage;

		public ThemeData(string name, int themeNumber, int maxStage)
		{
			this.name = name;
			this.themeNumber = themeNumber;
			this.maxStage = maxStage;
		}
	}

	ThemeData[] themes = new ThemeData[]
	{
		new ThemeData("Easy", 1, 30),
		new ThemeData("Normal", 2, 30),
		new ThemeData("Challenge", 3, 30),
		new ThemeData("Master", 4, 30),
		new ThemeData("MasterS", 5, 30)
	};

	GameMode gameMode = GameMode.EASY;
	int stage;

	public void ChangeTheme(GameMode mode)
	{
		gameMode = mode;
	}

	public GameMode GetGameMode()
	{
		return gameMode;
	}

	public ThemeData GetThemeData(GameMode mode)
	{
		return themes[(int)mode];
	}

	public string GetThemeName(int index)
	{
		return themes[index].name;
	}

	public string GetDataName()
	{
		return GetThemeData(gameMode).name;
	}

	public int GetMaxStage(GameMode mode)
	{
		return GetThemeData(mode).maxStage;
	}

	public int GetTotalTrophyCount()
	{
		int total = 0;
		foreach(ThemeData theme in themes)
		{
			for(int i = 1; i <= theme.maxStage; i++)
			{
				total += PlayerPrefs.GetInt(theme.name + "Award " + i);
			}
		}
		return total;
	}

	public OilManager GetOilManager()
	{
		return GetComponent<OilManager>();
	}

	/// <summary>
	/// Stage n loads through the loading scene and play begins; 0 goes back to the menus.
	/// </summary>
	public void LoadStage(int stage)
	{
		MainGUI gui = GetComponent<MainGUI>();
		if(stage == 0)
		{
			gui.SetMode(MainGUI.GUIMode.MAIN_MENU);
			return;
		}

		this.stage = stage;
		Loading.sceneName = "game_stage" + stage;
		Application.LoadLevelAsync("Loading");
		gui.SetMode(MainGUI.GUIMode.PLAY);
	}

	public void Retry()
	{
		LoadStage(stage);
	}

	public void NextLevel()
	{
		LoadStage(stage < GetMaxStage(gameMode) ? stage + 1 : 0);
	}

	public void ShowAdMob(bool show)
	{
		AdMob.ShowBanner(show);
	}

	public void ChangeLifeCash(int hearts)
	{
		PlayerPrefs.SetInt("Heart", hearts);
		GetComponent<GUIShop>().ChangeLife(hearts);
	}
}
