/*
 * Drives a numbered tutorial through the MainGUI tutorial state: drag, zoom in, zoom out, two
 * handle steps and a back step. Input messages call CompleteStep, which only arms a short timer.
 * When that timer runs out, Update records the step and SetCompleteStep clears the state and
 * starts the next step.
 */
using UnityEngine;

public class TutorialTrigger : MonoBehaviour {

	MainGUI gui;
	int	currStep;
	int completeStep;
	int wantStep;
	public float delay = 0.5f;
	float remainTime;
	
	// Use this for initialization
	void Start () {
		gui = (MainGUI)GetComponent(typeof(MainGUI));
	}
	
	// Update is called once per frame
	void Update () {
		MainGUI.GUIMode mode = gui.GetMode();
		
		// Step 1 begins once play mode is entered while a tutorial state is set and no step has
		// been completed yet.
		if((completeStep == 0) && (mode == MainGUI.GUIMode.PLAY) 
			&& (gui.GetTutorialState() != MainGUI.TutorialState.NONE))
		{
			StartStep(1);
		}
		
		if(0 < remainTime)
		{
			remainTime -= Time.deltaTime;
			
			if(remainTime < 0)
			{
				completeStep = wantStep;		
				SetCompleteStep(completeStep);
			}
		}
	}
	
	void OnGUI()
	{
		if(!Event.current.isMouse)
		{
			return;
		}
	}
	
	void SetCompleteStep(int step)
	{
		print("CompleteStep : " + step);
		completeStep = step;
		gui.SetTutorialState(MainGUI.TutorialState.NONE);
		
		if(step == 1)
		{
			StartStep(2);
		}
		else if(step == 2)
		{
			StartStep(3);
		}
		else if(step == 3)
		{
			StartStep(4);
		}
		else if(step == 4)
		{
			StartStep(5);
		}
	}
	
	public void StartStep(int step)
	{
		// Update may call this every frame, so a request to repeat the current step is ignored.
		if(currStep == step)
		{
			return;
		}
			
		currStep = step;
		print("StartStep : " + step);
		
		if(step == 1)
		{
			gui.SetTutorialState(MainGUI.TutorialState.DRAG);
		}
		else if(step == 2)
		{				
			gui.SetTutorialState(MainGUI.TutorialState.ZOOMIN);
		}
		else if(step == 3)
		{			
			gui.SetTutorialState(MainGUI.TutorialState.ZOOMOUT);
		}
		else if(step == 4)
		{
			gui.SetTutorialState(MainGUI.TutorialState.HANDLE1);
		}
		else if(step == 5)
		{
			gui.SetTutorialState(MainGUI.TutorialState.HANDLE2);
		}
		else if(step == 6)
		{
			gui.SetTutorialState(MainGUI.TutorialState.BACK);
		}
	}
	
	public void CompleteStep(int step)
	{
		remainTime = delay;
		
		if(step == 5)
		{
			// Step 5 waits 2 seconds instead of the delay before it counts as complete.
			remainTime = 2.0f;
		}
		
		wantStep = step;
	}
	
	public void MsgZoomIn()
	{
		if(completeStep == 1)
		{
			CompleteStep(2);
		}
	}
	public void MsgZoomOut()
	{
		if(completeStep == 2)
		{
			CompleteStep(3);
		}
	}
	
	public void SetDownAcc()
	{
		// Step 6 completes only after step 5 is recorded and the gear is off.
		if(completeStep == 5 && !gui.GetGear())
		{		
			CompleteStep(6);
		}
	}
	
	public void SetAngleHandler(float angle)
	{
		if(currStep == 4 && angle != 0)
		{
			CompleteStep(4);
		}
	}
	
	public void SetDownHandler(bool bDown)
	{
		if(currStep == 5 && !bDown)
		{
			print("SetDownHandler : bDown = " + bDown);			
			CompleteStep(5);
		}
	}
	
	public void MsgDrag()
	{
		if(currStep == 1)
		{			
			CompleteStep(1);
		}
	}
}
