/*
 * Runs the login screen. Start builds one view tree of edit boxes, buttons and a hidden error
 * image, and Show draws it. Tapping a field opens the touch keyboard, and Update copies the typed
 * text back into that field. Login sends the ID and hashed password to RankManager. On success the
 * nickname and hash are stored, and the saved records are fetched and written to PlayerPrefs
 * before MainGUI switches to the main menu. Guest reuses a stored nickname or asks the server for
 * a new one.
 */
using UnityEngine;
using NG;

public class GUILogin : MonoBehaviour {

	public GUIStyle gs;
	
	NGElement view;
	NGEdit eID;
	NGEdit ePW;
	NGButton btLogin;
	NGButton btCreate;
	NGButton btGuest;

	NGElement iError;

	
	// Use this for initialization
	void Start () {
		view = new NGElement(NGGUI.LAYOUT.LayoutCT, new Rect(0,0,1280, 800), "createID/CreateID_back"); 
		view.Add(new NGElement(NGGUI.LAYOUT.LayoutCT, new Rect(-50, 100, 0,0), "Login/Login_TextImage"));
		view.Add(new NGElement(NGGUI.LAYOUT.LayoutCT, new Rect(-380, 20, 0,0), "Login/Login"));
		eID = new NGEdit(NGGUI.LAYOUT.LayoutCT, new Rect(20, 353, 551, 71), 
		                      "createID/original-IDnew_blank_001", 
		                      string.Empty, gs, ClickedID);
		view.Add(eID);
		
		ePW = new NGEdit(NGGUI.LAYOUT.LayoutCT, new Rect(20, 450, 551, 71), 
		                      "createID/original-IDnew_blank_001", 
		                      string.Empty, gs, ClickedPW, true);
		view.Add(ePW);
		
		btLogin = new NGButton(NGGUI.LAYOUT.LayoutCT, new Rect(190, 569, 214, 71), "createID/original-IDnew_Login_001", ClickedLogin);
		view.Add(btLogin);
		
		btCreate = new NGButton(NGGUI.LAYOUT.LayoutCT, new Rect(-8, 569, 162, 62), "Login/originalLogin_bttn_CreateID_001", ClickedCreate);
		view.Add(btCreate);

		btGuest = new NGButton(NGGUI.LAYOUT.LayoutCT, new Rect(-175, 569, 162, 62), "Login/originalLogin_bttn_Guest_001", ClickedGuest);
		view.Add(btGuest);
		
		iError = new NGElement(NGGUI.LAYOUT.LayoutCT, new Rect(-4, 527, 716, 33), "Login/originalLogin_incorrect_001");
		view.Add(iError);
		// The error image stays hidden until ResultLogin gets a failure reply; tapping either
		// field hides it again.
		iError.Show(false);
	}
	

	/// <summary>
	/// Both edit boxes share this keyboard; whichever field was tapped last receives its text.
	/// </summary>
	TouchScreenKeyboard keyboard;
	NGEdit eKeyboard;
	// Update is called once per frame
	void Update () {
		// Stays null until a field is tapped, so nothing is copied before then.
		if(keyboard != null)
		{
			if(keyboard.done)
			{
				eKeyboard.ChangeText(keyboard.text);
			}
		}
	}
	
	
	public void Show()
	{
		view.Draw();
	}
	
	public void ClickedID(NGElement e)
	{
		print("ClickedID");
		eKeyboard = (NGEdit)e;
		keyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.Default);
		iError.Show(false);
	}
	public void ClickedPW(NGElement e)
	{
		print("ClickedPW");
		eKeyboard = (NGEdit)e;		
		// The extra arguments turn on autocorrection, keep a single line and mask the password
		// characters.
		keyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.Default, true, false, true);
		iError.Show(false);
	}
	
	public void ClickedLogin(NGElement e)
	{
		// Only the MD5 hash leaves the device; ResultLogin is called back with the server's reply
		// text.
		string pw = DFSecurity.MD5Hash(ePW.GetText());
		
		StartCoroutine(RankManager.Instance.Login(eID.GetText(), pw, ResultLogin)); 

	}
	
	public void ClickedCreate(NGElement e)
	{
		print("ClickedCreate");
		MainGUI gui = GetComponent<MainGUI>();
		gui.SetMode(MainGUI.GUIMode.CREATE_ID);
	}

	public void ClickedGuest(NGElement e)
	{
		// Either a login or a guest request stores a nickname, so a non-empty one skips the server
		// call.
		if(0 < PlayerPrefs.GetString("Nick").Length)
		{
			MainGUI gui = GetComponent<MainGUI>();
			gui.SetMode(MainGUI.GUIMode.MAIN_MENU);					
		}
		else
		{
			print("ClickedGuest");
			StartCoroutine(RankManager.Instance.GetGuest(ResultGetGuest)); 
		}
	}
	
	public void ResultLogin(string text)
	{
		print("ResultLogin : " + text);
			
		// Only the exact reply "1" is taken as a failure; any other text, even empty, counts as a
		// success.
		if(text == "1") //error
		{
			print("111 : " + text);
			iError.Show(true);
		}
		else //clear
		{
			string nick = eID.GetText();
			// The hash is computed again here rather than reused from ClickedLogin, so it reflects
			// the field's text at the time the reply arrives.
			string pw = DFSecurity.MD5Hash(ePW.GetText());
			
			PlayerPrefs.SetString("Nick", nick);
			PlayerPrefs.SetString("PW", pw);
			
			StartCoroutine(RankManager.Instance.GetTotalDataWithNick(nick, ResultGetTotalData)); 
		}
	}

	public void ResultGetGuest(string text)
	{
		print("ResultGetGuest : " + text);
		
		PlayerPrefs.SetString("Nick", text);
		PlayerPrefs.SetInt("Guest", 1);
		
		MainGUI gui = GetComponent<MainGUI>();
		gui.SetMode(MainGUI.GUIMode.MAIN_MENU);					
	}

	public void ResultGetTotalData(string text)
	{
		print("ResultGetTotalData : \n" + text);
		
		NGJson json = new NGJson(text);
		for(int i=0; i<json.GetCount()-1; i++)
		{
			print(" " + json.GetData(0, "nick"));
			print("stage1 " + json.GetData(i, "stage"));
			int stage = int.Parse(json.GetData(i, "stage"));	
			int lapTime = int.Parse(json.GetData(i, "lapTime"));
			int medals = int.Parse(json.GetData(i, "medals"));
			
			GameController c = GetComponent<GameController>();
			// Theme numbers in the data are reduced by one before lookup, so theme 1 is passed as
			// index 0; keys become theme name plus "Lap Time 3" for stage 3.
			string themeName = c.GetThemeName(int.Parse(json.GetData(i, "theme")) - 1);
			PlayerPrefs.SetInt(string.Format(themeName + "Lap Time " + stage), lapTime);
			PlayerPrefs.SetInt(themeName + "Award " + stage, medals);
		}

		MainGUI gui = GetComponent<MainGUI>();
		gui.SetMode(MainGUI.GUIMode.MAIN_MENU);					
	}

}
