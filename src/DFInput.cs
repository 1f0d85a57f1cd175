/*
 * Wraps Unity touch input as DFTouch values in design-resolution coordinates and maps Unity phases
 * onto a smaller set of phases.
 */
using UnityEngine;

public class DFTouch
{
	public enum TouchPhase
	{
	    Began,
		Ended,
		Moved,
		Stationary
	}
	
	public Vector2 position;
	public int id;
	public TouchPhase phase = TouchPhase.Stationary;
	
	public DFTouch(Vector2 position, TouchPhase phase, int id=0)
	{
		this.position = position;
		this.phase = phase;
		this.id = id;
	}
	
}

public class DFInput
{
	static public int GetCount()
	{
		return Input.touchCount;
	}
	
	static public DFTouch GetTouch(int index)
	{		
		// An index at or past the touch count falls back to index 0.
		if(Input.touchCount <= index) index = 0;		
		
		DFTouch.TouchPhase phase;
		
		Touch t = Input.GetTouch(index);
		
		if(t.phase==TouchPhase.Ended)
			phase = DFTouch.TouchPhase.Ended;
		else if(t.phase==TouchPhase.Began)
			phase = DFTouch.TouchPhase.Began;
		else if(t.phase==TouchPhase.Moved)
			phase = DFTouch.TouchPhase.Moved;
		else
			phase = DFTouch.TouchPhase.Stationary;

		
		// Unity touch y grows upward from the bottom, so it is flipped against Screen.height, then
		// shifted by posGUI and divided by DFGUI.scale. With scale 2 on an 800-high screen, touch
		// (200,100) becomes (100,350).
		Vector2 position = new Vector2( (t.position.x-DFGUI.posGUI.x)/DFGUI.scale.x, ((Screen.height-t.position.y)-DFGUI.posGUI.y)/DFGUI.scale.y);
		return new DFTouch(position,phase,t.fingerId);
	}
}
