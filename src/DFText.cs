/*
 * Text label element that draws its string with GUI.Label and applies its font size and color to a
 * GUIStyle on every draw.
 */
using UnityEngine;

public class DFText : DFElement
{
	private string text;
	private GUIStyle gs;
	private int fontSize=10;
	private Color color=Color.white;
	
	public DFText(DFGUI.LayOut layout,Rect rect,string text,DFElement.delClicked function=null)
		: base(layout,rect,string.Empty,function)
	{
		this.text = text;
	}

	public DFText(DFGUI.LayOut layout,Rect rect,string text, int fontSize, Color color, DFElement.delClicked function=null)
		: base(layout,rect,string.Empty,function)
	{
		this.text = text;
		this.fontSize = fontSize;
		this.color = color;
	}
	
	public DFText(DFGUI.LayOut layout,Rect rect,string text, int fontSize, Color color, GUIStyle gs, DFElement.delClicked function=null)
		: base(layout,rect,string.Empty,function)
	{
		this.text = text;
		this.fontSize = fontSize;
		this.color = color;
		this.gs = gs;
	}
		
	public void ChangeText(string text)
	{
		this.text = text;
	}
		
	/// <summary>
	/// The style is created on the first draw when none was passed. A passed style is changed in
	/// place by the size and color writes, so labels that share one GUIStyle share those values.
	/// Null text draws nothing.
	/// </summary>
	protected override void DrawMe()
	{
		if(show==false) return;
		
		if(text!=null)
		{
			if(gs==null) gs=new GUIStyle();
			
			gs.fontSize = fontSize;
			gs.normal.textColor = color;
			
			GUI.Label(GetDrawRect(),text,gs);
			if(DFElement.showDebug)
			{				
				Debug.Log("DFText::DrawMe : GetDrawRect() = " + GetDrawRect().ToString());
				Debug.Log("DFText::DrawMe : rect = " + rect.ToString());
			}
		}
	}
}
