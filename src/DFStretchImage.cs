/*
 * Nine-slice frame drawn from nine textures or nine solid colors, with one-pixel corners and edges
 * around a stretched center.
 */
using UnityEngine;

public class DFStretchImage : DFImage
{
	private Texture[] textures;
	
	public DFStretchImage(DFGUI.LayOut layout, Rect rect, Texture[] textures, DFElement.delClicked function=null)
	:base(layout,rect,string.Empty,function)
	{
		// With too few inputs the constructor returns and leaves textures null, and DrawMe then
		// draws nothing.
		if(textures.Length < 9)
		{
			Debug.LogError("Must need 9 textures.");
			return;
		}
	
		this.textures = textures;
	}
	
	public DFStretchImage(DFGUI.LayOut layout, Rect rect, Color[] colors, DFElement.delClicked function=null)
		:base(layout,rect,string.Empty,function)
	{
		if(colors.Length < 9)
		{
			Debug.LogError("Must need 9 colors.");
			return;
		}
		
		textures = new Texture[9];
		// Each color becomes a 1x1 texture, and Apply uploads the pixel so it can be drawn.
		for(int i=0;i<9;i++)
		{
			textures[i] = new Texture2D(1,1);
			Texture2D t = (Texture2D)textures[i];
			t.SetPixel(0,0, colors[i]);
			t.Apply();
		}
	}
	
	protected override void DrawMe()
	{
		if(show==false) return;
		
		if(textures != null && 9 <= textures.Length)
		{
			// Indices run row by row: 0-2 are the top row, 3-5 the middle and 6-8 the bottom. For
			// width 100 the top edge starts at x+1 and spans 98 pixels, which leaves the pixel at
			// x+99 for the corner.
			Rect rt = GetDrawRect();		
						 
			GUI.DrawTexture( new Rect(rt.x, rt.y, 1, 1) , textures[0]);
			GUI.DrawTexture( new Rect(rt.x+1, rt.y, rt.width-2, 1) , textures[1]);
			GUI.DrawTexture( new Rect(rt.x+rt.width-1, rt.y, 1, 1) , textures[2]);
			
			GUI.DrawTexture( new Rect(rt.x, rt.y+1, 1, rt.height-2) , textures[3]);
			GUI.DrawTexture( new Rect(rt.x+1, rt.y+1, rt.width-2, rt.height-2) , textures[4]);
			GUI.DrawTexture( new Rect(rt.x+rt.width-1, rt.y+1, 1, rt.height-2) , textures[5]);
			
			GUI.DrawTexture( new Rect(rt.x, rt.y+rt.height-1, 1, 1) , textures[6]);
			GUI.DrawTexture( new Rect(rt.x+1, rt.y+rt.height-1, rt.width-2, 1) , textures[7]);
			GUI.DrawTexture( new Rect(rt.x+rt.width-1, rt.y+rt.height-1, 1, 1) , textures[8]);			
			
			if(DFElement.showDebug)
			{				
				Debug.Log("DrawMe : GetDrawRect() = " + GetDrawRect().ToString());
				Debug.Log("DrawMe : rect = " + rect.ToString());
			}
		}
	}
}
