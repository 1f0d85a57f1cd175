/*
 * Prepares CrossPlugin at startup, then shows it when Escape is pressed, but only if the
 * Prefabs/ChinaVersion resource loads.
 */
using UnityEngine;

public class Demo : MonoBehaviour {
	// Use this for initialization
	void Start () {
		CrossPlugin.Prepare("YOUR_APP_ID");
	}
	
	void OnGUI () {
	
	}
	
	void Update () {
		if (null != Resources.Load("Prefabs/ChinaVersion") && Input.GetKeyDown(KeyCode.Escape))
		{
			CrossPlugin.Show();
		}
	}
}
