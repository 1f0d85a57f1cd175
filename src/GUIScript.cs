/*
 * Builds two account screens from NG elements: one creates an ID with a password, and the other
 * sets a password for the nickname stored in PlayerPrefs. Start builds the element tree once and
 * Show draws it. Tapping an edit field opens a touch keyboard, and Update copies its text into
 * that field. The login button checks that the password and its confirmation match and sends the
 * MD5 hash through a RankManager coroutine. The result callback then either shows an error or
 * saves to PlayerPrefs and switches the MainGUI mode.
 */
using UnityEngine;
using NG;

public class GUICreateID:MonoBehaviour
{
	public GUIStyle gs;

	private NGElement view;
	
	private NGEdit eID;
	private NGEdit ePW;
	private NGEdit eConfirm;
	private NGButton btLogin;
	private NGButton btGuest;
	
	private NGElement eErrorID;
	private NGElement eErrorPW;
	
	/// <summary>
	/// eKeyboard and keyboard form a pair: the field tapped last and the keyboard opened for it.
	/// </summary>
	private NGEdit eKeyboard=null;
	private TouchScreenKeyboard keyboard;
	
	void Start()
	{		
		view = new NGElement(NGGUI.LAYOUT.LayoutCT,new Rect(0,0,1280,800),"NEWBACK_test_002");
		
		view.Add(new NGElement(NGGUI.LAYOUT.LayoutCT, new Rect(-50,140,0,0), "createID/CreateID_text"));		
		view.Add(new NGElement(NGGUI.LAYOUT.LayoutCT, new Rect(-380,20,0,0), "createID/CreateID"));
		
		eID = new NGEdit(NGGUI.LAYOUT.LayoutCT, new Rect(20,263,551,71), "createID/original-IDnew_blank_001", string.Empty, gs, ClickedID);
		view.Add(eID);
		
		ePW  = new NGEdit(NGGUI.LAYOUT.LayoutCT, new Rect(20,448,551,71), "createID/original-IDnew_blank_001", string.Empty, gs, ClickedPW, true);
		view.Add(ePW);
		
		eConfirm = new NGEdit(NGGUI.LAYOUT.LayoutCT, new Rect(20,537,551,71), "createID/original-IDnew_blank_001", string.Empty, gs, ClickedConfirm, true);
		view.Add(eConfirm);
		
		btLogin=new NGButton(NGGUI.LAYOUT.LayoutCT, new Rect(190,650,214,71), "createID/original-IDnew_Login_001", ClickedLogin);
		view.Add(btLogin);
		
		eErrorID = new NGElement(NGGUI.LAYOUT.LayoutCT, new Rect(7,400,295,31), "createID/original-IDnew_IDcannot_001");
		view.Add(eErrorID);
		eErrorPW = new NGElement(NGGUI.LAYOUT.LayoutCT, new Rect(30,615,412,31), "createID/original-IDnew_PWdon\'tmatch_001");
		view.Add(eErrorPW);
		// Both error images start hidden and are shown only by a failed check or a failed server
		// reply.
		eErrorID.Show(false);
		eErrorPW.Show(false);		
				
		view.Add(new NGButton(NGGUI.LAYOUT.LayoutCB, new Rect(-443, 20, 91,91), "Main/back", ClickedBack ));		
	}
	
	void Update()
	{

		// keyboard is not cleared after done, so the finished text is copied into the field every
		// frame until another field opens a new keyboard.
		if(keyboard != null)
		{
			if (keyboard.done)
			{
				eKeyboard.ChangeText(keyboard.text);
			}
		}
	}
	public void Show()
	{
		view.Draw(false);
	}
	
	public void ClickedID(NGElement e)
	{
		print("ClickedID");
		eKeyboard = (NGEdit)e;		
		keyboard = TouchScreenKeyboard.Open("");
		
		eErrorID.Show(false);
		eErrorPW.Show(false);
	}	
	public void ClickedPW(NGElement e)
	{
		print("ClickedPW");
		eKeyboard = (NGEdit)e;
		// These arguments enable autocorrection, keep a single line and turn on secure entry, so
		// the password is masked.
		keyboard = TouchScreenKeyboard.Open("",TouchScreenKeyboardType.Default,true,false,true);
		
		eErrorID.Show(false);
		eErrorPW.Show(false);
	}
	public void ClickedConfirm(NGElement e)
	{
		print("ClickedConfirm");
		eKeyboard = (NGEdit)e;
		keyboard = TouchScreenKeyboard.Open("",TouchScreenKeyboardType.Default,true,false,true);
		
		eErrorID.Show(false);
		eErrorPW.Show(false);
	}	
	
	public void ClickedBack(NGElement e)
	{
		MainGUI m=GetComponent<MainGUI>();
		m.SetMode(MainGUI.GUIMode.LOGIN);
	}
	
	public void ClickedLogin(NGElement e)
	{		
		Debug.Log("ClickedLogin");
		
		string pw=ePW.GetText();
		string confirm=eConfirm.GetText();
		
		Debug.Log("pw matches confirm : " + (pw == confirm));
		
		// On a match the ID and the MD5 hash of the password are sent; on a mismatch only the
		// error image is shown.
		if(pw == confirm)
		{	
			Debug.Log("send");
			StartCoroutine(RankManager.Instance.CreateAccount( eID.GetText(), DFSecurity.MD5Hash(pw) , new RankManager.delegateResultCreateID(ResultLogin)));		
		}
		else
		{			
			eErrorPW.Show(true);
		}
	}		
	
	public void ResultLogin(string text)
	{
		Debug.Log("ResultLogin");
		// A reply of "1" means the ID could not be created. Any other reply is treated as success:
		// the ID is stored as Nick and the hashed password as PW before switching to the main
		// menu.
		if(text=="1")
		{
			Debug.Log("Failed");
			eErrorID.Show(true);			
		}
		else
		{
			PlayerPrefs.SetString("Nick", eID.GetText());
			PlayerPrefs.SetString("PW", DFSecurity.MD5Hash(ePW.GetText()));

			MainGUI m=GetComponent<MainGUI>();
			m.SetMode(MainGUI.GUIMode.MAIN_MENU);
		}
	}	
}

/// <summary>
/// Sets a password for an existing nickname. The nick field is filled from PlayerPrefs and has no
/// click callback, so it cannot open a keyboard.
/// </summary>
public class GUICreatePW:MonoBehaviour
{
	public GUIStyle gsNick;
	public GUIStyle gs;
	
	private NGElement view;
	
	private NGEdit ePW;
	private NGEdit eConfirm;
	private NGButton btLogin;
	private NGButton btGuest;
	
	private NGElement eErrorPW;

	private NGEdit eNick;
	private NGEdit eKeyboard=null;
	private TouchScreenKeyboard keyboard;
	
	void Start()
	{		
		view = new NGElement(NGGUI.LAYOUT.LayoutCT,new Rect(0,0,1280,800),"createID/CreateID_back");
		
		view.Add(new NGElement(NGGUI.LAYOUT.LayoutCT, new Rect(-50,140,0,0), "createID/CreateID_Register_text"));		
		view.Add(new NGElement(NGGUI.LAYOUT.LayoutCT, new Rect(-380,20,0,0), "createID/CreateID"));
		
		string nick = PlayerPrefs.GetString("Nick");
		eNick = new NGEdit(NGGUI.LAYOUT.LayoutCT, new Rect(20,270,551,71), string.Empty, nick, gsNick);
		view.Add(eNick);
		
		ePW  = new NGEdit(NGGUI.LAYOUT.LayoutCT, new Rect(20,383,551,71), "createID/original-IDnew_blank_001", string.Empty, gs, ClickedPW, true);
		view.Add(ePW);
		
		eConfirm = new NGEdit(NGGUI.LAYOUT.LayoutCT, new Rect(20,472,551,71), "createID/original-IDnew_blank_001", string.Empty, gs, ClickedConfirm, true);
		view.Add(eConfirm);
		
		btLogin=new NGButton(NGGUI.LAYOUT.LayoutCT, new Rect(190,594,214,71), "createID/original-IDnew_Login_001", ClickedLogin);
		view.Add(btLogin);
		
		eErrorPW = new NGElement(NGGUI.LAYOUT.LayoutCT, new Rect(0,555,412,31), "createID/original-IDnew_PWdon\'tmatch_001");
		view.Add(eErrorPW);

		eErrorPW.Show(false);		
				
		view.Add(new NGButton(NGGUI.LAYOUT.LayoutCB, new Rect(-443, 20, 91,91), "Main/back", ClickedBack ));		
	}
	
	void Update()
	{		
		if(keyboard != null)
		{
			if (keyboard.done)
			{
				eKeyboard.ChangeText(keyboard.text);
			}
		}
	}		
	
	public void Show()
	{
		view.Draw(false);
	}
	
	public void ClickedID(NGElement e)
	{
		print("ClickedID");
		eKeyboard = (NGEdit)e;		
		keyboard = TouchScreenKeyboard.Open("");		
		eErrorPW.Show(false);
	}	
	public void ClickedPW(NGElement e)
	{
		print("ClickedPW");
		eKeyboard = (NGEdit)e;
		keyboard = TouchScreenKeyboard.Open("",TouchScreenKeyboardType.Default,true,false,true);		
		eErrorPW.Show(false);
	}
	public void ClickedConfirm(NGElement e)
	{
		print("ClickedConfirm");
		eKeyboard = (NGEdit)e;
		keyboard = TouchScreenKeyboard.Open("",TouchScreenKeyboardType.Default,true,false,true);		
		eErrorPW.Show(false);
	}	
	
	/// <summary>
	/// Back returns to the main menu here, whereas the ID screen returns to login.
	/// </summary>
	public void ClickedBack(NGElement e)
	{
		MainGUI m=GetComponent<MainGUI>();
		m.SetMode(MainGUI.GUIMode.MAIN_MENU);
	}
	
	public void ClickedLogin(NGElement e)
	{		
		print("ClickedLogin");
		
		string pw=ePW.GetText();
		string confirm=eConfirm.GetText();
		
		print("pw matches confirm : " + (pw == confirm));
		
		if(pw == confirm)
		{	
			print("send");
			// The same delegate type used for account creation carries the reply, and the nickname
			// is read from the field, which holds the stored value.
			StartCoroutine(RankManager.Instance.CreatePassword( eNick.GetText(), DFSecurity.MD5Hash(pw), new RankManager.delegateResultCreateID(ResultLogin) ));		
		}
		else
		{			
			eErrorPW.Show(true);
		}
	}		
	
	public void ResultLogin(string text)
	{
		print("ResultLogin : " + text);
		// A "1" reply changes nothing on screen. Otherwise only PW is overwritten, since Nick
		// already holds this name.
		if(text=="1")
		{
			print("Failed");
			
		}
		else
		{
			PlayerPrefs.SetString("PW", DFSecurity.MD5Hash(ePW.GetText()));
			
			MainGUI m=GetComponent<MainGUI>();
			m.SetMode(MainGUI.GUIMode.MAIN_MENU);
		}
	}	
}
