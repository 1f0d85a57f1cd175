using UnityEngine;
using NG;

/// <summary>
/// On the object named "Main Camera": draws the current mode's screen each frame, with the loading
/// image over it while a server request is out, and keeps the tutorial's state.
/// </summary>
public class MainGUI : MonoBehaviour {
	public enum GUIMode
	{
		LOGIN,
		CREATE_ID,
		CREATE_PW,
		MAIN_MENU,
		THEME,
		MENU,
		GARAGE,
		SHOP,
		RANK,
		CREDIT,
		PLAY
	}

	public enum TutorialState
	{
		NONE,
		DRAG,
		ZOOMIN,
		ZOOMOUT,
		HANDLE1,
		HANDLE2,
		BACK
	}

	GUIMode mode = GUIMode.LOGIN;
	GUIMode prevMode = GUIMode.LOGIN;
	TutorialState tutorialState = TutorialState.DRAG;

	bool showLoading;
	string debugText = string.Empty;

	Texture txLoading;
	Texture[] txNum = new Texture[10];
	NGElement mainMenu;
	NGElement btRegister;

	void Start () {
		RP3D.LoadTextures(txNum, "Game/num{0}", 10);
		txLoading = (Texture2D)Resources.Load("Main/loading", typeof(Texture2D));

		mainMenu = new NGElement(NGGUI.LAYOUT.LayoutCT, new Rect(0, 0, 1280, 800), "NEWBACK_test_002");
		mainMenu.Add(new NGButton(NGGUI.LAYOUT.LayoutCT, new Rect(0, 200, 400, 100), "Main/bttn-play", ClickedPlay));
		mainMenu.Add(new NGButton(NGGUI.LAYOUT.LayoutCT, new Rect(0, 330, 400, 100), "Main/bttn-ranking", ClickedRank));
		mainMenu.Add(new NGButton(NGGUI.LAYOUT.LayoutCT, new Rect(0, 460, 400, 100), "Main/bttn-credit", ClickedCredit));
		btRegister = mainMenu.Add(new NGButton(NGGUI.LAYOUT.LayoutCT, new Rect(0, 590, 400, 100), "Main/bttn-register", ClickedRegister));
	}

	void OnGUI () {
		switch(mode)
		{
		case GUIMode.LOGIN:
			GetComponent<GUILogin>().Show();
			break;
		case GUIMode.CREATE_ID:
			GetComponent<GUICreateID>().Show();
			break;
		case GUIMode.CREATE_PW:
			GetComponent<GUICreatePW>().Show();
			break;
		case GUIMode.MAIN_MENU:
			btRegister.Show(PlayerPrefs.GetInt("Guest") == 1);
			mainMenu.Draw();
			break;
		case GUIMode.THEME:
			GetComponent<GUIMenu>().ShowTheme();
			break;
		case GUIMode.MENU:
			GetComponent<GUIMenu>().ShowStage(NGG.ratio);
			break;
		case GUIMode.GARAGE:
			GetComponent<GUIMenu>().ShowGarage();
			break;
		case GUIMode.SHOP:
			GetComponent<GUIShop>().Show();
			break;
		case GUIMode.RANK:
			GetComponent<GUIRank>().Show(prevMode != GUIMode.PLAY);
			break;
		case GUIMode.CREDIT:
			if(GetComponent<GUICredit>().Show())
			{
				BackMode();
			}
			break;
		case GUIMode.PLAY:
			if(tutorialState != TutorialState.NONE)
			{
				Texture hint = (Texture2D)Resources.Load("Tutorial/" + tutorialState, typeof(Texture2D));
				NGG.DrawTextureRatio(NGGUI.LAYOUT.LayoutCC, new Rect(0, 0, hint.width, hint.height), hint);
			}
			break;
		}

		if(showLoading)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), txLoading);
		}
		if(0 < debugText.Length)
		{
			GUI.Label(new Rect(10, Screen.height - 30, Screen.width - 20, 30), debugText);
		}
	}

	public void SetMode(GUIMode mode)
	{
		prevMode = this.mode;
		this.mode = mode;
		print("SetMode : " + mode);

		if(mode == GUIMode.CREATE_PW)
		{
			// Started now, so that it reads the nick kept at login.
			GetComponent<GUICreatePW>().enabled = true;
		}
		else if(mode == GUIMode.RANK)
		{
			GetComponent<GUIRank>().RetryGetRank(null);
		}
	}

	public void BackMode()
	{
		SetMode(prevMode);
	}

	public GUIMode GetMode()
	{
		return mode;
	}

	public void ClickedPlay(NGElement e)
	{
		SetMode(GUIMode.THEME);
	}

	public void ClickedRank(NGElement e)
	{
		SetMode(GUIMode.RANK);
	}

	public void ClickedCredit(NGElement e)
	{
		SetMode(GUIMode.CREDIT);
	}

	public void ClickedRegister(NGElement e)
	{
		SetMode(GUIMode.CREATE_PW);
	}

	public void ShowLoading(bool show)
	{
		showLoading = show;
	}

	public void DebugPrint(string text)
	{
		debugText = text;
	}

	public Texture GetNumTexture(int num)
	{
		return txNum[num];
	}

	/// <summary>
	/// Billing is ready: ask it for the inventory of the products on sale.
	/// </summary>
	public void BillingSupportedEvent()
	{
		IAPManager.QueryInventory();
	}

	public TutorialState GetTutorialState()
	{
		return tutorialState;
	}

	public void SetTutorialState(TutorialState state)
	{
		tutorialState = state;
	}

	/// <summary>
	/// The car's gear lives in the stage's scene; the menus have no car in reverse.
	/// </summary>
	public bool GetGear()
	{
		return false;
	}
}
