/*
 * Draws a ranking screen with Unity's immediate-mode GUI, switching between a total ranking and a
 * per-stage lap-time ranking. Tab and difficulty buttons built in Start start RankManager
 * coroutines whose callbacks, ReceiveRankData and ReceiveGetStageRank, store the returned list or
 * raise the connection-error flag. Show draws whichever mode is active from those stored lists, so
 * it has to be called during an OnGUI pass. Every request handler stores itself in retryFunction
 * so the not-connected popup can repeat the last request. Ratio, run in Start and every Update,
 * scales drawing and the skin's label font to the screen height against an 800-pixel design.
 */
using UnityEngine;
using System.Collections.Generic;
using NG;

public class GUIRank : MonoBehaviour {
	/// <summary>
	/// Selects which screen Show draws; only ClickedTotalTab and ClickedStageTab change it.
	/// </summary>
	private enum RankMode{
		TotalRank,
		StageRank
	}

   
	/// <summary>
	/// Font size at an 800-pixel-high screen; Ratio scales it, so 20 becomes 40 at a height of
	/// 1600.
	/// </summary>
	public int FontSize = 20;

	public GUISkin skin;

	private Texture txBG;
	private Texture txBGStageRank;
	private Texture txBtStageRank;
	private Texture txTotalRankLowBar;
	private Texture txTotalRankHighBar;
	private Texture txTotalRankMyBar;
	private Texture txStageRankBar;
	private Texture txBack;
	private Texture txMyRankBar;

	/// <summary>
	/// Column widths in design pixels; each column starts after the widths before it plus one gap
	/// per column, so the id column begins 20*1+50 = 70 past the bar's left edge.
	/// </summary>
	public int rankW = 50;
	public int idW = 200;
	public int medalW = 50;
	public int totalW = 160;
	public int stageW = 50;
	public int stageNickW = 200;
	public int stageLapTimeW = 160;
	public int stageMyLapTimeW = 160;
	/// <summary>
	/// Used as the parent rect for every ranking row, which DrawRankBar and DrawStageRankBar lay
	/// out from the top centre.
	/// </summary>
	public int positionX = 150;
	public int positionY = 220;
	public int gap = 20;
	/// <summary>
	/// Read only in Start, so changing it afterwards does not move the page tab.
	/// </summary>
	public int xStagePageTab = 0;
	public int yStagePageTab = 450;
	int rankHeight = 28;

	/// <summary>
	/// One-based page into stageRankDatas, ten rows per page; the page buttons set it and each
	/// difficulty button resets it to 1.
	/// </summary>
	int selectedStagePage = 1;

	/// <summary>
	/// Stays null until the first successful reply; a null reply leaves the previous list in place.
	/// </summary>
	List<RankData> rankDatas = null;
	List<StageRankData> stageRankDatas = null;
	float ratioH = 0;

	/// <summary>
	/// Overwritten with the stored nick on every total-rank row drawn.
	/// </summary>
	public string debugText;

	/// <summary>
	/// Set when a reply comes back null; ShowLoading and RetryGetRank clear it, so any new request
	/// hides the popup.
	/// </summary>
	bool showConnectionError = false;
   
	RankMode mode = RankMode.TotalRank;
	/// <summary>
	/// Prefix of the PlayerPrefs key that DrawStageRankBar reads for the local best lap.
	/// </summary>
	string stageName = string.Empty;

	NGTab tabStageRank;
   NGTab tabStagePage;
   NGTab tabTotalRank;
	NGTab tabTotalStage;

	NGElement view;
	NGElement elementRetry;
	NGElement elementNotConnect;
	NGButton buttonRetry;
	NGButton buttonNext;

	delegate void delegateRetryFunction(NGToggleButton toggle);
	/// <summary>
	/// Called with null by RetryGetRank, so every handler stored here must ignore its argument.
	/// </summary>
	delegateRetryFunction retryFunction;
	/// <summary>
	/// Builds every widget once; Ratio runs first so the scale is set before anything is laid out.
	/// </summary>
	void Start(){
		Ratio ();
		txBG = (Texture2D)Resources.Load("Rank/Ranking-A back", typeof(Texture2D));
		txBGStageRank = (Texture2D)Resources.Load("Rank/Ranking-B back", typeof(Texture2D));
		txTotalRankLowBar = (Texture2D)Resources.Load("Rank/rankingA-rankline-c", typeof(Texture2D));
		txTotalRankHighBar = (Texture2D)Resources.Load("Rank/rankingA-rankline-a", typeof(Texture2D));
		txTotalRankMyBar = (Texture2D)Resources.Load("Rank/rankingA-rankline-b", typeof(Texture2D));
		txStageRankBar = (Texture2D)Resources.Load("Rank/RankingB-rankline-a", typeof(Texture2D));
		txBack = (Texture2D)Resources.Load("Main/back", typeof(Texture2D));
		txMyRankBar = (Texture2D)Resources.Load("Rank/MyRankBar", typeof(Texture2D));



      NG.NGGUI.LAYOUT layout = NG.NGGUI.LAYOUT.LayoutLT;
		tabTotalStage= new NGTab(NG.NGGUI.LAYOUT.LayoutCT, new Rect(-481, 107, 69, 346));

		NGToggleButton btnTotalTab = new NGToggleButton(layout, new Rect(0, 0, 69, 173), "Rank/bttn-totalranking-on", "Rank/bttn-totalranking-off", ClickedTotalTab, false);
		NGToggleButton btnStageTab = new NGToggleButton(layout, new Rect(0, 173, 69, 173), "Rank/bttn-Toprecord-on", "Rank/bttn-Toprecord-off", ClickedStageTab, false);

		tabTotalStage.Add(btnTotalTab);
		tabTotalStage.Add(btnStageTab);
      
      // This local hides the gap field, and since the buttons are 148 wide and placed 130 apart,
      // neighbours overlap by 18; the tab is 130*4+148 = 668 wide.
      int gap = 130;
		
		tabStageRank = new NGTab(NG.NGGUI.LAYOUT.LayoutCT, new Rect(-50, 107, gap * 4 + 148, 50));

		NGToggleButton btnEasy = new NGToggleButton(layout, new Rect(0, 0, 148, 41), new Rect(0, -50, 148, 100), "Rank/bttn-easy-a", "Rank/bttn-easy-b", ClickedEasyButton);
		NGToggleButton btnNormal = new NGToggleButton(layout, new Rect(gap * 1, 0, 148, 41), new Rect(gap * 1, -50, 148, 100), "Rank/bttn-normal-a", "Rank/bttn-normal-b", ClickedNormalButton);
		NGToggleButton btnChallenge = new NGToggleButton(layout, new Rect(gap * 2, 0, 148, 41), new Rect(gap * 2, -50, 148, 100), "Rank/bttn-challenge-a", "Rank/bttn-challenge-b", ClickedChallengeButton);
		NGToggleButton btnMaster = new NGToggleButton(layout, new Rect(gap * 3, 0, 148, 41), new Rect(gap * 3, -50, 148, 100), "Rank/bttn-masterE-a", "Rank/bttn-masterE-b", ClickedMasterButton);
		NGToggleButton btnMasterS = new NGToggleButton(layout, new Rect(gap * 4, 0, 148, 41), new Rect(gap * 4, -50, 148, 100), "Rank/bttn-masterN-a", "Rank/bttn-masterN-b", ClickedMasterSButton);
		tabStageRank.Add(btnEasy);
		tabStageRank.Add(btnNormal);
		tabStageRank.Add(btnChallenge);
		tabStageRank.Add(btnMaster);
		tabStageRank.Add(btnMasterS);
      
      
      NGToggleButton btnRankPage1 = new NGToggleButton(layout, new Rect(0, 0, 45, 47), new Rect(0, -50, 45, 147), "Rank/bttn-page1-on", "Rank/bttn-page1-off", ClickedStageRankPage1Button);
		NGToggleButton btnRankPage2 = new NGToggleButton(layout, new Rect(62, 0, 45, 47), new Rect(62, -50, 45, 147), "Rank/bttn-page2-on", "Rank/bttn-page2-off", ClickedStageRankPage2Button);
		NGToggleButton btnRankPage3 = new NGToggleButton(layout, new Rect(124, 0, 45, 47), new Rect(124, -50, 45, 147), "Rank/bttn-page3-on", "Rank/bttn-page3-off", ClickedStageRankPage3Button);
		tabStagePage = new NGTab(NG.NGGUI.LAYOUT.LayoutCT, new Rect(xStagePageTab, yStagePageTab, 186, 50));
		tabStagePage.Add(btnRankPage1);
		tabStagePage.Add(btnRankPage2);
		tabStagePage.Add(btnRankPage3);
		
		tabTotalRank = new NGTab(NG.NGGUI.LAYOUT.LayoutCT, new Rect(-250, 107, gap * 1 + 148, 50));
		NGToggleButton btnMyRank = new NGToggleButton(layout, new Rect(0, 0, 148, 41), new Rect(0, -50, 148, 100), "Rank/bttn-myrank-a", "Rank/bttn-myrank-b", ClickedMyRankButton);
		NGToggleButton btnTopRank = new NGToggleButton(layout, new Rect(gap * 1, 0, 148, 41), new Rect(gap * 1, -50, 148, 100), "Rank/bttn-toprank-a", "Rank/bttn-toprank-b", ClickedTopRankButton);
		tabTotalRank.Add(btnMyRank);
		tabTotalRank.Add(btnTopRank);


      // Full 1280x800 container; the oil frame is added only when RP3D.useOil is set and an
      // OilManager sits on this GameObject.
      view = new NGElement(NG.NGGUI.LAYOUT.LayoutCT, new Rect(0, 0, 1280, 800),null,false);
      if (RP3D.useOil) {
         OilManager oilmanager = GetComponent<OilManager>();
         if (oilmanager != null) {
            view.Add(oilmanager.GetFrame());
         }
      }

      
		// Retry and next buttons, drawn only when Show is called with menu false.
		elementRetry = new NGElement(NG.NGGUI.LAYOUT.LayoutCB, new Rect(295, 27, 258, 70),null,false);
      

      buttonRetry = new NGButton(NG.NGGUI.LAYOUT.LayoutLT, new Rect(0, 0, 159, 68), "Rank/bttn-retry", "Rank/bttn-retry-grey", ClickedRetry,false);
      buttonNext =  new NGButton(NG.NGGUI.LAYOUT.LayoutLT, new Rect(95, 0, 156, 70), "Rank/bttn-next", "Rank/bttn-next-grey", ClickedNext,false);

      elementRetry.Add(buttonRetry);
      elementRetry.Add(buttonNext);
		// Not-connected popup; its button calls RetryGetRank.
		elementNotConnect = new NGElement(NG.NGGUI.LAYOUT.LayoutCC, new Rect(0, 0, 761, 164), "Rank/notConnect-bar",false);
		NGButton btnRetry = new NGButton(NG.NGGUI.LAYOUT.LayoutCT, new Rect(0, 80, 166, 64), "Rank/notConnect-retry", RetryGetRank, false);

		elementNotConnect.Add (btnRetry);


		// Default target, so a retry before any tab is clicked loads the ranking around the
		// player's nick.
		retryFunction = ClickedMyRankButton;

      
	}

   /// <summary>
   /// buttonRetry and buttonNext are created in Start, so these two must not be called before it.
   /// </summary>
   public void EnableRetry(bool enable){
      buttonRetry.Enable(enable);
   }

   public void EnableNext(bool enable){
      buttonNext.Enable(enable);
   }

	/// <summary>
	/// Recomputed each frame so a change of screen height takes effect at once.
	/// </summary>
	void Update(){
		Ratio ();
	}
	/// <summary>
	/// Draws the ranking, then the container, the back button and the retry/next pair, with the
	/// error popup last so it lies on top. With menu true, back returns to the main menu; otherwise
	/// it loads stage 0 and calls ShowAdMob(true).
	/// </summary>
	public void Show(bool menu = false){

		if(mode == RankMode.TotalRank){
			ShowRank();
		}else{
			ShowStageRank();
		}


		view.Draw(false);


		if (menu) {
			if(NGG.ButtonRatio(NG.NGGUI.LAYOUT.LayoutCB, new Rect(-443, 20, 91, 91), txBack, false)){
				MainGUI main = GameObject.Find("Main Camera").GetComponent<MainGUI>();
				main.SetMode(MainGUI.GUIMode.MAIN_MENU);
				ShowLoading(false);
			}
		}else{

			if(NGG.ButtonRatio(NG.NGGUI.LAYOUT.LayoutCB, new Rect(-443, 20, 91, 91), txBack, false)){
				GameController control = GameObject.Find("Main Camera").GetComponent<GameController>();
				control.LoadStage(0);
				control.ShowAdMob(true);
			}



			elementRetry.Draw(false);
		}

		if(showConnectionError){
			elementNotConnect.Draw(false);
		}
	}

	/// <summary>
	/// Hides loading, reruns the last request (which shows loading again), then clears the error
	/// flag.
	/// </summary>
	public void RetryGetRank(NGElement element){
		ShowLoading(false);
		retryFunction(null);
		showConnectionError = false;
	}

	/// <summary>
	/// Callback for both total-rank requests; null is treated as a failed connection.
	/// </summary>
	public void ReceiveRankData(List<RankData> datas){
		
		ShowLoading(false);
		if(datas == null){
			showConnectionError = true;
			print ("data is null");
			return;
		}

		rankDatas = datas;
		
	}

	/// <summary>
	/// Callback for stage-rank requests; null is treated as a failed connection.
	/// </summary>
	public void ReceiveGetStageRank(List<StageRankData> data){
		ShowLoading(false);
		if(data == null){
			showConnectionError = true;
			return;
		}


		stageRankDatas = data;
		
	}

	public void ClickedRetry(NGElement toggle){
		ShowLoading(false);
		GameController control = GameObject.Find("Main Camera").GetComponent<GameController>();
		control.Retry();
	}

   public void ClickedNext(NGElement toggle)
   {
      ShowLoading(false);
      GameController control = GameObject.Find("Main Camera").GetComponent<GameController>();
      control.NextLevel();
   }

	/// <summary>
	/// Page buttons only pick a slice of the list already held; no new request is made.
	/// </summary>
	public void ClickedStageRankPage1Button(NGElement toggle){
		selectedStagePage = 1;
	}
	public void ClickedStageRankPage2Button(NGElement toggle){
		selectedStagePage = 2;
	}
	public void ClickedStageRankPage3Button(NGElement toggle){
		selectedStagePage = 3;
	}

	/// <summary>
	/// Needs a MainGUI on this same GameObject; it also clears the error flag, so starting or
	/// finishing a request hides the popup.
	/// </summary>
	void ShowLoading(bool show = true){
		MainGUI main = GetComponent<MainGUI>();
		main.ShowLoading(show);
		showConnectionError = false;
	}

	/// <summary>
	/// Switches to the total screen and asks for the rows around the nick stored under "Nick".
	/// </summary>
	public void ClickedTotalTab(NGElement toggle){
		ShowLoading(true);
		mode = RankMode.TotalRank;
		retryFunction = ClickedTotalTab;
		StartCoroutine(RankManager.Instance.GetRankWithNick(PlayerPrefs.GetString("Nick"),ReceiveRankData));
	}

	public void ClickedStageTab(NGElement toggle){
		ShowLoading(true);
		mode = RankMode.StageRank;
		// Asks for theme 1 directly, without going through a difficulty button, so it records itself
		// as the retry target and theme 1's name for the local best lap.
		retryFunction = ClickedStageTab;
		stageName = GameObject.Find("Main Camera").GetComponent<GameController>().GetThemeName(0);
		StartCoroutine(RankManager.Instance.GetStageRank(1,ReceiveGetStageRank));
	}
	/// <summary>
	/// Each difficulty handler follows the same order: store itself for retry, take the theme name
	/// for the local-best key, request that theme's stage rank, then reset to page 1 and click tab
	/// 0 so the first page button shows as selected.
	/// </summary>
	public void ClickedEasyButton(NGElement toggle){
		ShowLoading(true);
		retryFunction = ClickedEasyButton;
		GameController control = GameObject.Find("Main Camera").GetComponent<GameController>();
		stageName = control.GetThemeData(GameController.GameMode.EASY).name;
		StartCoroutine(RankManager.Instance.GetStageRank(control.GetThemeData(GameController.GameMode.EASY).themeNumber,ReceiveGetStageRank));
		selectedStagePage = 1;
		tabStagePage.ClickTab(0);
	}
	/// <summary>
	/// Same pattern as ClickedEasyButton for NORMAL.
	/// </summary>
	public void ClickedNormalButton(NGElement toggle){
		ShowLoading(true);
      retryFunction = ClickedNormalButton;      
		GameController control = GameObject.Find("Main Camera").GetComponent<GameController>();
		stageName = control.GetThemeData(GameController.GameMode.NORMAL).name;
		
		StartCoroutine(RankManager.Instance.GetStageRank(control.GetThemeData(GameController.GameMode.NORMAL).themeNumber, ReceiveGetStageRank));
		selectedStagePage = 1;
		tabStagePage.ClickTab(0);
      
	}
	/// <summary>
	/// Same pattern as ClickedEasyButton for CHALLENGE.
	/// </summary>
	public void ClickedChallengeButton(NGElement toggle){
		ShowLoading(true);
      retryFunction = ClickedChallengeButton;
		GameController control = GameObject.Find("Main Camera").GetComponent<GameController>();
		stageName = control.GetThemeData(GameController.GameMode.CHALLENGE).name;
		StartCoroutine(RankManager.Instance.GetStageRank(control.GetThemeData(GameController.GameMode.CHALLENGE).themeNumber, ReceiveGetStageRank));
		selectedStagePage = 1;
		tabStagePage.ClickTab(0);
	}
	/// <summary>
	/// Same pattern as ClickedEasyButton for MASTER.
	/// </summary>
	public void ClickedMasterButton(NGElement toggle){
		ShowLoading(true);
      retryFunction = ClickedMasterButton;
		GameController control = GameObject.Find("Main Camera").GetComponent<GameController>();
		stageName = control.GetThemeData(GameController.GameMode.MASTER).name;
		StartCoroutine(RankManager.Instance.GetStageRank(control.GetThemeData(GameController.GameMode.MASTER).themeNumber, ReceiveGetStageRank));
		selectedStagePage = 1;
		tabStagePage.ClickTab(0);
	}
	/// <summary>
	/// Same pattern as ClickedEasyButton for MASTERS.
	/// </summary>
	public void ClickedMasterSButton(NGElement toggle){
		ShowLoading(true);
      retryFunction = ClickedMasterSButton;
		GameController control = GameObject.Find("Main Camera").GetComponent<GameController>();
		stageName = control.GetThemeData(GameController.GameMode.MASTERS).name;
		StartCoroutine(RankManager.Instance.GetStageRank(control.GetThemeData(GameController.GameMode.MASTERS).themeNumber, ReceiveGetStageRank));
		selectedStagePage = 1;
		tabStagePage.ClickTab(0);
	}

	/// <summary>
	/// Leaves the mode unchanged; the receiver replaces rankDatas shown by ShowRank.
	/// </summary>
	public void ClickedMyRankButton(NGElement toggle){
		ShowLoading(true);
      retryFunction = ClickedMyRankButton;
		StartCoroutine(RankManager.Instance.GetRankWithNick(PlayerPrefs.GetString("Nick"),ReceiveRankData));
	}

	public void ClickedTopRankButton(NGElement toggle){
		ShowLoading(true);
      retryFunction = ClickedTopRankButton;
		StartCoroutine(RankManager.Instance.GetTopRank(1,ReceiveRankData));
	}


	/// <summary>
	/// Rows are 49 pixels apart. Rows before the player's row use the high bar, the player's row
	/// uses its own bar, and rows after it use the low bar; if the nick is absent, every row gets
	/// the high bar. With the player third, rows one and two are high and the rest low.
	/// </summary>
	void ShowRank(){
		NGG.DrawTexture (NG.NGGUI.LAYOUT.LayoutCT, new Rect (0, 0, 1280, 800), txBG, ratioH, false);
		tabTotalStage.Draw(false);
		tabTotalRank.Draw(false);


		// Without data only the background and tabs are drawn.
		if(rankDatas == null || rankDatas.Count == 0){
			return;
		}

		int i = 0;
		
		bool lowBar = true;
		foreach(RankData rank in rankDatas){
			
			int h = 49;
			int y = (i++)*h;
			
			float high = 0;
			Texture usingTexture = txTotalRankHighBar;
			debugText = PlayerPrefs.GetString("Nick");
			if(rank.id == PlayerPrefs.GetString("Nick")){
				usingTexture = txTotalRankMyBar;
				lowBar = false;
				high = GetRankPerUser(rank.rank);
			}else{
				if(lowBar == false){
					usingTexture = txTotalRankLowBar;
				}
			}
			
			DrawRankBar(new Rect(positionX, positionY, 600, h), new Rect (0, y, 802, h), rank, usingTexture, high);
		}
	}

	/// <summary>
	/// Returns 0 for ranks under 1000, which hides the "High %" badge. Otherwise the rank as a
	/// percentage of all users is truncated to a whole number above 1 and to one decimal below:
	/// rank 1500 of 100000 gives 1.5, shown as 1; rank 1200 of 200000 gives 0.6, kept as 0.6.
	/// </summary>
	float GetRankPerUser(int rank){

		if(rank < 1000){
			return 0;
		}

		float per = ((float)rank/RankManager.Instance.GetTotalUser())*100;
		
		if(1 < per){
			per = (int)per;
		}else{
			per = ((int)(per*10))*0.1f;
		}
		return per;
	}

	/// <summary>
	/// Draws the stage background and all three tabs, then ten rows at most for the selected page.
	/// </summary>
	void ShowStageRank(){
		NGG.DrawTexture (NG.NGGUI.LAYOUT.LayoutCT, new Rect (0, 0, 1280, 800), txBGStageRank, ratioH, false);
		tabTotalStage.Draw(false);
		tabStageRank.Draw(false);
		tabStagePage.Draw(false);
		
		List<StageRankData> page = GetStageRankPage(selectedStagePage);
		
		if(page == null){
			return;
		}
		
		int i = 0;
		foreach(StageRankData rank in page){
			
			int h = 49;
			int y = (i++)*h;
			
			DrawStageRankBar(new Rect(positionX, positionY, 600, h), new Rect (0, y, 802, h), rank);
		}
	}

	/// <summary>
	/// Places the child rect inside the parent laid out from the top centre, draws the bar, then
	/// writes rank and medals right-aligned, nick plain and total time centred, each 10 pixels
	/// below the bar's top.
	/// </summary>
	void DrawRankBar(Rect rtParent, Rect rtChild, RankData rank, Texture texture, float high = 0){
		Rect rtParentPosition = NG.NGGUI.Layout (NG.NGGUI.LAYOUT.LayoutCT, rtParent, NG.NGGUI.LAYOUT.LayoutLT, rtChild);
		
		NGG.DrawTextureRatio (NG.NGGUI.LAYOUT.LayoutLT, rtParentPosition, texture, false);

		GUIStyle rankStyle = new GUIStyle (skin.label);	
		rankStyle.fontSize = skin.label.fontSize;
		rankStyle.alignment = TextAnchor.UpperRight;
		
		GUIStyle totalStyle = new GUIStyle (skin.label);			
		totalStyle.alignment = TextAnchor.UpperCenter;
		
		int yy = 10;
		NGG.LabelRatio (NG.NGGUI.LAYOUT.LayoutLT, new Rect(rtParentPosition.x, rtParentPosition.y+yy, rankW, rankHeight), string.Format ("{0}",rank.rank), rankStyle);
		NGG.LabelRatio (NG.NGGUI.LAYOUT.LayoutLT, new Rect(rtParentPosition.x + gap*1 +rankW, rtParentPosition.y + yy, idW, rankHeight), rank.id, skin.label);
		NGG.LabelRatio (NG.NGGUI.LAYOUT.LayoutLT, new Rect(rtParentPosition.x + gap*2 +rankW + idW, rtParentPosition.y + yy, medalW, rankHeight), string.Format ("{0}",rank.medals), rankStyle);
		NGG.LabelRatio (NG.NGGUI.LAYOUT.LayoutLT, new Rect(rtParentPosition.x + gap*3 +rankW + idW + medalW, rtParentPosition.y+ yy, totalW, rankHeight), string.Format ("{0}",ToTimeText(rank.totalLapTime)), totalStyle);

		// A badge appears only for the player's row with a nonzero percentage; rank 1000 of
		// 2000000 gives 0.05, which truncates to 0, so no badge.
		if(0 < high){
			NGG.DrawTextureRatio (NG.NGGUI.LAYOUT.LayoutLT, new Rect(805+rtParentPosition.x, 2+ rtParentPosition.y,94,47), txMyRankBar, false);
			NGG.LabelRatio (NG.NGGUI.LAYOUT.LayoutLT, new Rect(rtParentPosition.x + gap*3 +rankW + idW + medalW + totalW + 10, rtParentPosition.y+ yy, 100, rankHeight), string.Format ("High {0}%",high), skin.label);
		}
	}

	void DrawStageRankBar(Rect rtParent, Rect rtChild, StageRankData rank){
		Rect rtParentPosition = NG.NGGUI.Layout (NG.NGGUI.LAYOUT.LayoutCT, rtParent, NG.NGGUI.LAYOUT.LayoutLT, rtChild);
		
		NGG.DrawTextureRatio (NG.NGGUI.LAYOUT.LayoutLT, rtParentPosition, txStageRankBar, false);
		
		GUIStyle stageStyle = new GUIStyle (skin.label);	
		stageStyle.fontSize = skin.label.fontSize;
		stageStyle.alignment = TextAnchor.UpperRight;
		
		GUIStyle rankStyle = new GUIStyle (skin.label);			
		rankStyle.alignment = TextAnchor.UpperCenter;
		
		// PlayerPrefs.GetInt returns 0 for a missing key, so a stage never cleared locally shows
		// 00:00:00.00.
		int best = PlayerPrefs.GetInt(stageName + "Lap Time " + rank.stage);
		


		int yy = 10;
		NGG.LabelRatio (NG.NGGUI.LAYOUT.LayoutLT, new Rect(rtParentPosition.x, rtParentPosition.y+yy, stageW, rankHeight), string.Format ("{0}",rank.stage), stageStyle);
		NGG.LabelRatio (NG.NGGUI.LAYOUT.LayoutLT, new Rect(rtParentPosition.x + gap*1 +stageW, rtParentPosition.y + yy, stageNickW, rankHeight), rank.id, skin.label);
		NGG.LabelRatio (NG.NGGUI.LAYOUT.LayoutLT, new Rect(rtParentPosition.x + gap*2 +stageW + stageNickW, rtParentPosition.y + yy, stageLapTimeW, rankHeight), string.Format ("{0}",   ToTimeText(rank.lapTime)), stageStyle);
		NGG.LabelRatio (NG.NGGUI.LAYOUT.LayoutLT, new Rect(rtParentPosition.x + gap*3 +stageW + stageNickW + stageLapTimeW, rtParentPosition.y+ yy, stageMyLapTimeW, rankHeight), string.Format ("{0}", ToTimeText(best)), rankStyle);
	}

	/// <summary>
	/// Returns null only when no data is held; page 2 takes indices 10 to 19 and stops early at the
	/// list end, and a page past the end yields an empty list, which draws no rows.
	/// </summary>
	List<StageRankData> GetStageRankPage(int page){
		if(stageRankDatas == null || stageRankDatas.Count == 0){
			return null;
		}
		List<StageRankData> pageDatas = new List<StageRankData>();
		for(int i = page*10-10;i<page*10 && i<stageRankDatas.Count;i++){
			pageDatas.Add(stageRankDatas[i]);
		}
		return pageDatas;
	}
	/// <summary>
	/// Writes into the shared skin, so every style copied from skin.label afterwards picks up the
	/// scaled size.
	/// </summary>
	void Ratio(){
		ratioH = Screen.height/800.0f;
		NGG.SetRatio (ratioH);

		skin.label.fontSize = (int)(FontSize*ratioH);
	}

	/// <summary>
	/// 372512 centiseconds is 3725 seconds: hh 1, mm 62%60 = 2, ss 5, cs 12, giving "01:02:05.12";
	/// hours wrap at 60.
	/// </summary>
	string ToTimeText(int centiseconds){
		int hh = (centiseconds/100)/60/60 %60;
		int mm = (centiseconds/100)/60%60;
		int ss = (centiseconds/100)%60;
		int cs = centiseconds%100;
		return string.Format ("{0:00}:{1:00}:{2:00}.{3:00}",hh,mm,ss,cs);
	}
}
