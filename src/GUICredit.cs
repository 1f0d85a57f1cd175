/*
 * Loads a credit image at start, then each Show call stretches it over the whole screen and
 * returns true once a screen-sized button covering it is pressed.
 */
using UnityEngine;
using System.Collections;
using NG;

public class GUICredit : MonoBehaviour {

	Texture txCredit;

	// Use this for initialization
	IEnumerator Start () {
		txCredit = (Texture2D)Resources.Load("Main/original-credit", typeof(Texture2D));

		// Requests a file under the persistent data path; the coroutine only waits and logs the
		// URL.
		string url = "file://" + GetDataPath() + "/Credit.unity3d";
		WWW www = new WWW(url);
		yield return www;

		print("url = " + url);
	}

	public string GetDataPath()
	{
		return Application.persistentDataPath;
	}

	// Update is called once per frame
	void Update () {
	}

	public bool Show()
	{
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), txCredit, ScaleMode.StretchToFill);

		// A null image makes the button invisible, so a tap anywhere on the credits counts.
		if(NGG.Button(NGGUI.LAYOUT.LayoutLT, new Rect(0, 0, Screen.width, Screen.height), null))
		{
			return true;
		}
		return false;
	}
}
