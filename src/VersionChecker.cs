using UnityEngine;

/// <summary>
/// Start and Update are empty, so it does nothing per frame.
/// </summary>
public class VersionChecker : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

}
