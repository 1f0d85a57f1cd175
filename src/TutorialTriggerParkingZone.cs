using UnityEngine;

public class TutorialTriggerParkingZone : MonoBehaviour {

	public TutorialTrigger trigger;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Any parking zone entry starts step 6, whatever step is passed.
	/// </summary>
	public void MsgEntered(int step)
	{
		trigger.StartStep(6);
	}
}
