/*
 * Draws the play-mode, stage-select and garage screens through ShowTheme, ShowStage and
 * ShowGarage, reading MainGUI and GameController from the same object. Start builds the play-mode
 * buttons. Picking a mode sets the game theme, sends MainGUI to GARAGE the first time and to MENU
 * after that, and rebuilds the stage grid. The garage frame is built on first display from the
 * trophy total. Stage buttons start a stage only when the oil manager allows another play, and
 * open the shop otherwise.
 */
using UnityEngine;
using NG;

public class GUIMenu : MonoBehaviour 
{
	GameController game = null;
	MainGUI gui = null;
	
	Texture[] txTrophy = null;
	Texture[] txTrophyChallenge = null;
	Texture    txThemeBG = null;
	Texture    txTitle = null;
	Texture    txBack = null;
	
	
	NGElement frameTheme = null;
	NGElement frameStage = null;
	NGElement frameGarage = null;



	RPCarButton btCar1;
	RPCarButton btCar2;
	RPCarButton btCar3;


	// Use this for initialization
	void Start () 
	{
		game = GetComponent<GameController>();
		gui = GetComponent<MainGUI>();

		txTrophyChallenge = new Texture[4];
		RP3D.LoadTextures(txTrophyChallenge, "trophyChallenge{0:0}", 4);

		txThemeBG = (Texture2D)Resources.Load("NEWBACK_test_002", typeof(Texture2D));
		txTitle = (Texture2D)Resources.Load("Text_playmode", typeof(Texture2D));
		txBack = (Texture2D)Resources.Load("Main/back", typeof(Texture2D));
		
		
		frameTheme = new NGElement(NGGUI.LAYOUT.LayoutCT, new Rect(0, 0, 1280, 800));
		
		// Buttons form a 3 by 2 grid, 265 pixels between columns and 268 between rows.
		NGButton easyBase   = new NGButton(NGGUI.LAYOUT.LayoutLT, new Rect(  0+  0, 0+  0, 0, 0), "Theme/original-playmode-easy", ClickedEasy);
		NGButton normalBase = new NGButton(NGGUI.LAYOUT.LayoutLT, new Rect(  0+265, 0+  0, 249, 214), "Theme/original-playmode-normal", ClickedNormal);
		NGButton expertBase = new NGButton(NGGUI.LAYOUT.LayoutLT, new Rect(  0+530, 0+  0, 249, 214), "Theme/original-playmode-challenge", ClickedChallenge);
		NGButton lunaBase   = new NGButton(NGGUI.LAYOUT.LayoutLT, new Rect(  0+  0, 0+268, 249, 214), "Theme/original-playmode-master", ClickedMaster);
		NGButton setoBase   = new NGButton(NGGUI.LAYOUT.LayoutLT, new Rect(  0+265, 0+268, 249, 214), "Theme/original-playmode-masterS", ClickedMasterS);
		// The world map button has no click handler and carries the launch image as a child.
		NGButton worldmapBase = new NGButton(NGGUI.LAYOUT.LayoutLT, new Rect(  0+530, 0+268, 249, 214), "Theme/original-playmode-world map");

		NGElement goodarea = new NGElement(NGGUI.LAYOUT.LayoutCT, new Rect(25, 0+163, 795, 536));
		frameTheme.Add(goodarea);

		goodarea.Add(easyBase);
		goodarea.Add(normalBase);
		goodarea.Add(expertBase);
		goodarea.Add(lunaBase);
		goodarea.Add(setoBase);
		goodarea.Add(worldmapBase);
		
		NGElement oilArea = new NGElement(NGGUI.LAYOUT.LayoutLC, new Rect(10, 0+ 8, 195, 64), "Theme/original-playmode-launch");
		worldmapBase.Add(oilArea);

		// When oil is in use, the oil manager's frame is drawn on top of this screen.
		if(RP3D.useOil)
		{
			frameTheme.Add(game.GetOilManager().GetFrame());
		}

		game.ShowAdMob(true);


	}

	void CreateGarage()
	{
		// Built only once, so the lock state and trophy count read below are not refreshed on
		// later visits.
		if(frameGarage != null)
		{
			return;
		}

		frameGarage = new NGElement(NGGUI.LAYOUT.LayoutCT, new Rect(0, 0, 1280, 800), "NEWBACK_test_002");

		frameGarage.Add(new NGElement(NGGUI.LAYOUT.LayoutCT, new Rect(-380, 30, 149, 50), "Text_garage"));
		frameGarage.Add(new NGElement(NGGUI.LAYOUT.LayoutCT, new Rect( 278,  1,   0, 0), "original-garage/garage-my trophy"));

		btCar1 = (RPCarButton)frameGarage.Add(new RPCarButton(NGGUI.LAYOUT.LayoutCT, new Rect(-330+0,   +153,  301,  466), "original-garage/garage- bttn mini",    ClickedCar));
		btCar2 = (RPCarButton)frameGarage.Add(new RPCarButton(NGGUI.LAYOUT.LayoutCT, new Rect(  -2+0,   +153,  301,  466), "original-garage/garage- bttn jeep",    ClickedCar));
		btCar3 = (RPCarButton)frameGarage.Add(new RPCarButton(NGGUI.LAYOUT.LayoutCT, new Rect( 326+0,   +153,  301,  466), "original-garage/garage- bttn pr911",   ClickedCar));
		
		// The tag holds the car number that ClickedCar parses and hands to RP3D.ChangeCar.
		btCar1.tag = "1";
		btCar2.tag = "2";
		btCar3.tag = "3";

		int total = game.GetTotalTrophyCount();
		// Car 2 needs 20 trophies and car 3 needs 90; with 45 trophies only car 3 is locked.
		if(total < 20)
		{
			btCar2.Lock();
		}
		if(total < 90)
		{
			btCar3.Lock();
		}

		print("total = " + total);
		frameGarage.Add(new NGNum(NGGUI.LAYOUT.LayoutCT, new Rect(385, 5, 20, 20), "original-garage/trophy num-{0}", total));
		frameGarage.Add(new NGButton(NGGUI.LAYOUT.LayoutCT, new Rect(372, 586, 210, 76), "original-garage/garage-bttn ok", ClickedOK));
		// Highlights the current car; an index outside 1 to 3 leaves every button unselected.
		switch(RP3D.GetCarIndex())
		{
		case 1:
			btCar1.Select();
			break;
		case 2:
			btCar2.Select();
			break;
		case 3:
			btCar3.Select();
			break;
		}
		
	}
	
	void ClickedCar(NGElement e)
	{
		// Clearing all three first leaves exactly one car selected after the click.
		btCar1.Select(false);
		btCar2.Select(false);
		btCar3.Select(false);
		
		RPCarButton bt = (RPCarButton)e;
		bt.Select();
		
		RP3D.ChangeCar(int.Parse(bt.tag));
	}


	void ClickedOK(NGElement e)
	{
		print("language = " + Application.systemLanguage);

		gui.BackMode();
	}

	void CreateStageButton()
	{
		frameStage = new NGElement(NGGUI.LAYOUT.LayoutCT, new Rect(0, 0, 1280, 800), "NEWBACK_test_002");
		
		frameStage.Add(new NGElement(NGGUI.LAYOUT.LayoutCT, new Rect(-380, 30, 112, 50), "Text_stage"));

		NGElement panel = new NGElement(NGGUI.LAYOUT.LayoutCT, new Rect(0, 114, 1008, 560));
		frameStage.Add(panel);
		// Stages fill rows of eight cells, each 126 wide and 138 tall; stage 10 (i = 9) lands in
		// column 1, row 1, at 126, 138.
		for(int i=0; i<game.GetMaxStage(game.GetGameMode()); i++)
		{
			int x = i % 8;
			int y = i / 8;
			int posX = x * 126;
			int posY = y * 138;

			int stage = i + 1;
			// Missing keys read as 0, so an unplayed stage shows trophy image 0 and a time of
			// zero.
			int trophy = PlayerPrefs.GetInt(string.Format(game.GetDataName()+"Award " + stage));
			int time = PlayerPrefs.GetInt(string.Format(game.GetDataName() + "Lap Time " + stage));

			StageButton b = new StageButton(NGGUI.LAYOUT.LayoutLT, new Rect(  +posX, +posY, 0, 0), "Stage/original-stage-trophy0" + trophy, ClickedStage, stage);
			panel.Add(b);

			NGNum n = new NGNum(NGGUI.LAYOUT.LayoutLB, new Rect( 7, 10, 31, 39), "Stage/num-{0}", stage);
			b.Add(n);
			
			NGTime t = new NGTime(NGGUI.LAYOUT.LayoutLB, new Rect( 3, -18, 126, 22), "Stage/timenum-{0}", time, -5, true);
			b.Add(t);
		}
		
		
		// The mode banner is picked by the numeric value of the current game mode.
		NGElement mode = new NGElement(NGGUI.LAYOUT.LayoutCT, new Rect( 0, 764, 0, 0), "Stage/original-stage-" + (int)game.GetGameMode());
		frameStage.Add(mode);
		frameStage.Add(new NGButton(NGGUI.LAYOUT.LayoutCT, new Rect( 400, 10, 0, 0), "original-next stage-garage/original stage-go garage", ClickedGarage));

		if(RP3D.useOil)
		{
			frameStage.Add(game.GetOilManager().GetFrame());
		}
	}
	
	
	void ClickedGarage(NGElement e)
	{
		gui.SetMode(MainGUI.GUIMode.GARAGE);
	}

	public void ClickedStage(NGElement element)
	{
		OilManager manager = game.GetOilManager();
		// Without an oil manager the click is ignored.
		if(manager == null)
		{
			return;
		}
		// If UseCount returns false, the shop opens instead of the stage.
		if(manager.UseCount())
		{
			StageButton button = (StageButton)element;
			
			
			game.LoadStage(button.GetIndex());
		}
		else
		{
			gui.SetMode(MainGUI.GUIMode.SHOP);
		}
	}
	
	public void ShowStage(float ratio)
	{
		if(frameStage == null)
		{
			CreateStageButton();
		}
		
		frameStage.Draw();
	}
	
	public void ShowGarage()
	{
		if(frameGarage == null)
		{
			CreateGarage();
		}
		
		frameGarage.Draw();
	}
	
	
	public void ShowTheme()
	{
		NGG.DrawTextureRatio(NGGUI.LAYOUT.LayoutCT, new Rect(0, 0, 1280, 800), txThemeBG, false);
		NGG.DrawTextureRatio(NGGUI.LAYOUT.LayoutCT, new Rect(-370, 30, 189, 51), txTitle);
		
		frameTheme.Draw();

		
		if(NGG.ButtonRatio(NGGUI.LAYOUT.LayoutCB, new Rect(-443, 20, 91, 91), txBack))
		{
			gui.SetMode(MainGUI.GUIMode.MAIN_MENU);
		}
	}

	void ClickedTheme()
	{
		// The stored flag makes the garage appear only after the first mode choice; later choices
		// go straight to MENU.
		if(PlayerPrefs.GetInt("ShowGarage") == 1)
		{
			gui.SetMode(MainGUI.GUIMode.MENU);
		}
		else
		{
			gui.SetMode(MainGUI.GUIMode.GARAGE);
			PlayerPrefs.SetInt("ShowGarage", 1);
		}


		// Rebuilt on every mode choice so the grid, trophies and banner follow the new theme,
		// since ShowStage builds only when no frame exists.
		CreateStageButton();
	}

	public void ClickedEasy(NGElement element)
	{
		game.ChangeTheme(GameController.GameMode.EASY);
		ClickedTheme();
	}
	
	public void ClickedNormal(NGElement element)
	{
		game.ChangeTheme(GameController.GameMode.NORMAL);
		ClickedTheme();
	}
	
	public void ClickedChallenge(NGElement element)
	{
		game.ChangeTheme(GameController.GameMode.CHALLENGE);
		ClickedTheme();
	}
	
	public void ClickedMaster(NGElement element)
	{
		game.ChangeTheme(GameController.GameMode.MASTER);
		ClickedTheme();
	}
	
	public void ClickedMasterS(NGElement element)
	{
		game.ChangeTheme(GameController.GameMode.MASTERS);
		ClickedTheme();
	}
	

	private void DrawNumber(NGGUI.LAYOUT layout, Rect rect, int num, float ratio)
	{
		// Accepts only single digits 0 to 9; any other value is logged and nothing is drawn.
		if(num < 0 || 9 < num)
		{
			print("[Error] DrawNumber : num = " + num);
			return;
		}

		NGG.DrawTexture(layout, rect, gui.GetNumTexture(num), ratio);
	}
}
