/*
 * Sets DFGUI scaling for a 1424 by 800 layout, then on each GUI pass draws the Config value under
 * "Language", defaulting to "Hello", as a large label.
 */
using UnityEngine;

public class TestKo : MonoBehaviour {

	public enum Language { English, Korean, Chanase }
	public GUIStyle style;
	public string str;
	public string[] strs;
	public Language lang;

	void Start () {
		DFGUI.Init(new Vector2(1424, 800), DFGUI.FixedType.Horizontal);
	}

	void Update () {
	
	}

	void OnGUI()
	{
		GUI.matrix = DFGUI.mat;
		Config config = this.GetComponent<Config>();
		string text = config.GetValue("Language", "Hello");
		GUI.Label(new Rect(0f, 0f, 1200f, 800f), text, style);
	}

	string GetString()
	{
		return strs[(int)lang];
	}
}
