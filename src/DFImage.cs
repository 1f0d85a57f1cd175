/*
 * Image element that turns a touch which begins and ends inside its draw rect into a click
 * callback.
 */
using UnityEngine;
using System;

public class DFImage : DFElement
{
	protected bool bMouseDown = false;
		
	public DFImage(DFGUI.LayOut layout,Rect rect,Color color,DFElement.delClicked function=null)
		: base(layout,rect,color,function)
	{
	}
	
	public DFImage(DFGUI.LayOut layout,Rect rect,Texture texture,DFElement.delClicked function=null)
		: base(layout,rect,texture,function)
	{
	}
	
	public DFImage(DFGUI.LayOut layout,Rect rect,string imageName,DFElement.delClicked function=null)
		: base(layout,rect,imageName,function)
	{		
	}
	
	/// <summary>
	/// Only the first touch found inside rtDraw is handled, and true is returned for it whatever
	/// its phase. A click needs Began and then Ended inside, and it fires only when a callback was
	/// given.
	/// </summary>
	protected override bool UpdateMe()
	{
		for(int i=0;i<DFInput.GetCount();i++)
		{
			DFTouch touch = DFInput.GetTouch(i);
			
			if(rtDraw.Contains(touch.position))
			{
				if(touch.phase == DFTouch.TouchPhase.Began)
					bMouseDown = true;
				
				if(bMouseDown && touch.phase == DFTouch.TouchPhase.Ended)
				{
					bMouseDown = false;
					if(function!=null)
						Clicked();
				}
						
				return true;
			}	
		}

		return false;
	}
}
