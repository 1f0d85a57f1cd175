/*
 * Frame animation element that loads numbered textures from Resources and picks the frame from the
 * real time elapsed since it was shown.
 */
using UnityEngine;
using System;

public class DFSprite : DFElement
{
	protected int countImage;
	protected Texture[] textures;
	protected float fps;

	protected int currIndex;
	protected float playTime=0;
	
	public delegate void delegateResult(DFElement element);

	public DFSprite(DFGUI.LayOut layout,Rect rect, string format,int count, float fps = 20, DFElement.delClicked function=null)
		:base(layout,rect,string.Empty,function)
	{
		countImage = count;
		this.function = function;
		this.fps = fps;
		
		textures = new Texture[count];
		
		for(int i=0;i<count;i++)
		{
			// Each path is the format string filled with the frame index, and a missing resource
			// leaves a null slot that DrawMe skips.
			textures[i] = (Texture2D)Resources.Load( String.Format(format,i) );
		}		
	}

	override public void Show(bool show=true)		// (show, !show) 상태에 따라서 처리가 달라지므로 필수
	{
		base.show = show;
		if(show==false)
		{
			playTime = 0;
		}
	}
				
	protected override void DrawMe()
	{
		if(show==false) return;
		
		// playTime holds when this showing began, so each showing starts from the first image.
		if(playTime == 0) playTime = Time.realtimeSinceStartup;
		// At fps 20, 0.37 s after showing gives frame 7, wrapped by countImage, which must be
		// positive.
		currIndex = (int)((Time.realtimeSinceStartup - playTime) * fps) % countImage;		
						
		if(textures[currIndex]!=null)
			GUI.DrawTexture(GetDrawRect(), textures[currIndex]);		
	}
}
