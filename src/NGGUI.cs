using UnityEngine;

namespace NG
{
	/// <summary>
	/// Layouts on a 1280x800 design: a rect is placed in its parent by one of nine anchors, the same
	/// arithmetic as DFGUI.InParent.
	/// </summary>
	public class NGGUI
	{
		public enum LAYOUT
		{
			LayoutLT,
			LayoutCT,
			LayoutRT,
			LayoutLC,
			LayoutCC,
			LayoutRC,
			LayoutLB,
			LayoutCB,
			LayoutRB
		}

		static DFGUI.LayOut[] dfLayouts = new DFGUI.LayOut[]
		{
			DFGUI.LayOut.LeftTop, DFGUI.LayOut.CenterTop, DFGUI.LayOut.RightTop,
			DFGUI.LayOut.LeftCenter, DFGUI.LayOut.Center, DFGUI.LayOut.RightCenter,
			DFGUI.LayOut.LeftBottom, DFGUI.LayOut.CenterBottom, DFGUI.LayOut.RightBottom
		};

		static public Rect InParent(LAYOUT layout, Rect rect, Rect parent)
		{
			return DFGUI.InParent(dfLayouts[(int)layout], rect, parent);
		}

		/// <summary>
		/// The screen at the given ratio, in design units.
		/// </summary>
		static public Rect DesignScreen(float ratio)
		{
			return new Rect(0, 0, Screen.width / ratio, Screen.height / ratio);
		}

		/// <summary>
		/// Places parent on the design screen, then child in parent; the child's design rect.
		/// </summary>
		static public Rect Layout(LAYOUT layoutParent, Rect parent, LAYOUT layoutChild, Rect child)
		{
			return InParent(layoutChild, child, InParent(layoutParent, parent, DesignScreen(NGG.ratio)));
		}
	}

	/// <summary>
	/// Draws at design rects: the Ratio calls scale by the ratio that SetRatio keeps, Button by none.
	/// </summary>
	public class NGG
	{
		static public float ratio = 1;

		static public void SetRatio(float ratio)
		{
			NGG.ratio = ratio;
		}

		static Rect ToScreen(NGGUI.LAYOUT layout, Rect rect, float ratio, bool showLog)
		{
			Rect r = NGGUI.InParent(layout, rect, NGGUI.DesignScreen(ratio));
			r = new Rect(r.x * ratio, r.y * ratio, r.width * ratio, r.height * ratio);
			if(showLog)
			{
				Debug.Log("NGG : " + r);
			}
			return r;
		}

		static public bool Button(NGGUI.LAYOUT layout, Rect rect, Texture texture, bool showLog = false)
		{
			return GUI.Button(ToScreen(layout, rect, 1, showLog), texture, GUIStyle.none);
		}

		static public bool ButtonRatio(NGGUI.LAYOUT layout, Rect rect, Texture texture, bool showLog = false)
		{
			return GUI.Button(ToScreen(layout, rect, ratio, showLog), texture, GUIStyle.none);
		}

		static public void DrawTexture(NGGUI.LAYOUT layout, Rect rect, Texture texture, float ratio, bool showLog = false)
		{
			if(texture != null)
			{
				GUI.DrawTexture(ToScreen(layout, rect, ratio, showLog), texture);
			}
		}

		static public void DrawTextureRatio(NGGUI.LAYOUT layout, Rect rect, Texture texture, bool showLog = false)
		{
			DrawTexture(layout, rect, texture, ratio, showLog);
		}

		static public void LabelRatio(NGGUI.LAYOUT layout, Rect rect, string text, GUIStyle style)
		{
			GUI.Label(ToScreen(layout, rect, ratio, false), text, style);
		}
	}
}
