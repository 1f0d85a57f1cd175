/*
 * Button that flips an enabled flag on each click and draws a separate texture while disabled.
 */
using UnityEngine;
using System;

public class DFToggleButton : DFButton
{
	private Texture disableTexture;
	public bool enabled=true;
	
	public DFToggleButton(DFGUI.LayOut layout,Rect rect,string imageName,DFElement.delClicked function=null,Phase phase=Phase.Click)
		: base(layout,rect,imageName,function,phase)
	{		
		this.phase = phase;
	}

	public DFToggleButton(DFGUI.LayOut layout,Rect rect,Texture texture,Texture disableTexture,DFElement.delClicked function=null,Phase phase=Phase.Click)
		: base(layout,rect,texture,function,phase)
	{		
		this.phase = phase;
		this.disableTexture = disableTexture;
	}
	
	public DFToggleButton(DFGUI.LayOut layout,Rect rect,string imageName,string disableImageName,DFElement.delClicked function=null,Phase phase=Phase.Click)
		: base(layout,rect,imageName,function,phase)
	{		
		this.phase = phase;
		this.disableTexture = (Texture2D)Resources.Load(disableImageName);
	}
		
	protected override void DrawMe()
	{
		if(show==false) return;
		
		// The disabled texture is used only when one was given; the first constructor sets none,
		// so it always draws the normal texture.
		if(!enabled && disableTexture)
			GUI.DrawTexture(GetDrawRect(), disableTexture);
		else	
			GUI.DrawTexture(GetDrawRect(), texture);
	}	
	
	/// <summary>
	/// Unlike DFImage, this returns true only on an Ended touch inside the rect. The toggle happens
	/// only for Phase.Click after a Began inside, and an Ended clears bMouseDown either way.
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

				if(touch.phase == DFTouch.TouchPhase.Ended)
				{
					if(phase == Phase.Click && bMouseDown)
					{
						Clicked();
					}					
					bMouseDown = false;					
					
					return true;
				}
			}	
		}
		
		return false;
	}
	
	protected override void Clicked()
	{
		// The flag is flipped before the callback runs, so the callback sees the new state.
		enabled = !enabled;
		base.Clicked();
	}
}
