/*
 * Garage car button that draws the base NGButton, then a lock icon when locked, and over it either
 * a selection frame or a dark mask. Lock disables the button and blocks Select, so only unlocked
 * cars can be marked selected.
 */
using UnityEngine;
using NG;
public class RPCarButton : NGButton {


	bool selected = false;
	bool locked = false;
	Texture selectedTexture;
	Texture maskTexture;
	Texture lockTexture;

	Rect rtSelected ;
	Rect rtMask ;
	Rect rtLock;

	NGElement eLock;

	/// <summary>
	/// The disabled texture is the normal one; the frame rect is the button rect raised 10 at
	/// 320x406, and the mask rect is lowered 20 at 287x360.
	/// </summary>
	public RPCarButton(NG.NGGUI.LAYOUT layout, Rect rect, string textureName, delegateResult function, bool debug = false):base(layout,rect,textureName,function,debug){
		
		textureDisable = (Texture2D)Resources.Load(textureName);
		selectedTexture = (Texture2D)Resources.Load ("original-garage/garage- select frame");
		maskTexture = (Texture2D)Resources.Load ("original-garage/garage- black opacity35");
		lockTexture = (Texture2D)Resources.Load ("original-garage/garage-lock");

		rtSelected = rect;
		rtSelected.y -= 10;
		rtSelected.width = 320;
		rtSelected.height = 406;

		rtMask = rect;
		rtMask.y += 20;
		rtMask.width = 287;
		rtMask.height = 360;

		eLock = Add(new NGElement(NG.NGGUI.LAYOUT.LayoutRB, new Rect(12,178,0,0), "original-garage/garage-lock",false));
	}
	
	/// <summary>
	/// Does not clear selected, so a car selected before being locked keeps its frame.
	/// </summary>
	public void Lock(bool locked = true){
		this.locked = locked;
		enable = !locked;
	}
	
	public void Select(bool sel = true){
		if(locked){
			return;
		}
		selected = sel;
	}


	/// <summary>
	/// Every unselected button is darkened by the mask, so only the selected car appears at full
	/// brightness.
	/// </summary>
	public override void DrawMe(bool showLog = false)
	{
		base.DrawMe(showLog);



	
		if(locked){
			eLock.Show(true);
		}else{
			eLock.Show(false);
		}

		if(selected){
			NGG.DrawTextureRatio (NG.NGGUI.LAYOUT.LayoutLT, GetPosition(rtSelected), selectedTexture, false);		
		}else{
			NGG.DrawTextureRatio (NG.NGGUI.LAYOUT.LayoutLT, GetPosition(rtMask), maskTexture, false);
		}
	}
	
}
