/*
 * Holds the process-wide GUI scale and the layout math shared by the DF element classes. Init must
 * run first: it picks one uniform scale from the screen width or height against the design
 * resolution. The conversions here and in DFInput multiply or divide by that scale. InParent
 * places a child rect inside a parent by one of nine anchors, and ToReal and ToAbsolute convert
 * between design pixels and screen pixels.
 */
using UnityEngine;

public class DFGUI
{
	public enum FixedType
	{
	    Vertical,
		Horizontal
	}
	
	public enum LayOut
	{
	    LeftTop,
		LeftCenter,
		LeftBottom,
		
		CenterTop,
		Center,
		CenterBottom,
		
		RightTop,
		RightCenter,
		RightBottom
	}

	static public Vector2 resolution = new Vector2(1424,800);
	static public Vector2 ratioScreen = new Vector2(1,1);
	static public Vector3 posGUI = Vector3.zero;
	
	static public Vector3 scale = new Vector3(1,1,1);	
	static public float ratio = 1;
	static public Matrix4x4 mat;
	
	/// <summary>
	/// Offsets in rect are measured inward from the anchored edge, and a centered axis adds the
	/// offset to the centered position. Example: parent (0,0,1000,800), rect (10,20,100,50) and
	/// RightBottom give x = 1000-100-10 = 890 and y = 800-50-20 = 730. The size is kept, and a
	/// layout not handled here leaves x and y at 0.
	/// </summary>
	static public Rect InParent(LayOut layout,Rect rect,Rect rtParent)
	{
		Rect rt=new Rect(0,0, rect.width, rect.height);
		if(layout==LayOut.LeftTop)
		{
			rt.x=rtParent.x+rect.x;
			rt.y=rtParent.y+rect.y;
		}
		else if(layout==LayOut.LeftCenter)
		{
			rt.x=rtParent.x+rect.x;
			rt.y=rtParent.y+(rtParent.height-rect.height) * 0.5f + rect.y;
		}
		else if(layout==LayOut.LeftBottom)
		{
			rt.x=rtParent.x+rect.x;
			rt.y=rtParent.y+rtParent.height-rect.height-rect.y;
		}
		else if(layout==LayOut.RightTop)
		{
			rt.x=rtParent.x+rtParent.width-rect.width-rect.x;
			rt.y=rtParent.y+rect.y;
		}
		else if(layout==LayOut.RightCenter)
		{
			rt.x=rtParent.x+rtParent.width-rect.width-rect.x;
			rt.y=rtParent.y+(rtParent.height-rect.height) * 0.5f + rect.y;
		}
		else if(layout==LayOut.RightBottom)
		{
			rt.x=rtParent.x+rtParent.width-rect.width-rect.x;
			rt.y=rtParent.y+rtParent.height-rect.height-rect.y;
		}
		else if(layout==LayOut.CenterTop)
		{
			rt.x=rtParent.x+(rtParent.width-rect.width) * 0.5f + rect.x;
			rt.y=rtParent.y+rect.y;
		}
		
		else if(layout==LayOut.Center)
		{
			rt.x=rtParent.x+(rtParent.width-rect.width) * 0.5f + rect.x;
			rt.y=rtParent.y+(rtParent.height-rect.height) * 0.5f + rect.y;
		}
		else if(layout==LayOut.CenterBottom)
		{
			rt.x=rtParent.x+(rtParent.width-rect.width) * 0.5f + rect.x;
			rt.y=rtParent.y+rtParent.height-rect.height-rect.y;
		}				
		return rt;
	}
		
	static public Rect ToAbsolute(Rect rect)
	{
		return new Rect(rect.x / scale.x, rect.y / scale.y, rect.width / scale.x, rect.height / scale.y) ;
	}
	
	static public Rect ToReal(Rect rect)
	{
		return new Rect(rect.x*scale.x, rect.y*scale.y, rect.width*scale.x, rect.height*scale.y) ;
	}
	
	/// <summary>
	/// Horizontal fits the width: a screen 2848 wide against 1424 gives scale 2 on both axes.
	/// Vertical does the same from the height. Only the Horizontal branch updates ratio.
	/// </summary>
	static public void Init(Vector2 resolution,FixedType type)
	{
		DFGUI.resolution=resolution;
		
		Vector3 screenPos = new Vector3(0,0,0);
				
		if(type == FixedType.Horizontal)
		{
			ratio =  Screen.width / resolution.x;
			
			scale.x = Screen.width / resolution.x;
			scale.y = scale.x;			
			scale.z = 1;
			
			ratioScreen.x = Screen.width / resolution.x;
			ratioScreen.y = Screen.height / resolution.y;
		}
		else
		{
			scale.y = Screen.height / resolution.y;
			scale.x = scale.y;
			scale.z = 1;
			
			ratioScreen.x = Screen.width / resolution.x;
			ratioScreen.y = Screen.height / resolution.y;
		}
						
		posGUI=screenPos;
		mat = Matrix4x4.TRS(Vector3.zero, Quaternion.AngleAxis(0, new Vector3(1f,0,0)), DFGUI.scale);
	}
}
