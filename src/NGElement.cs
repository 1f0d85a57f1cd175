using System.Collections.Generic;
using UnityEngine;
using NG;

/// <summary>
/// A rect placed in its parent by its anchor, with an optional texture (by its Resources name) whose
/// size it takes where the rect's width and height are 0, and children drawn after it.
/// </summary>
public class NGElement
{
	public delegate void delegateResult(NGElement element);

	public string tag = string.Empty;
	public bool enable = true;

	protected NGGUI.LAYOUT layout;
	protected Rect rect;
	protected Texture texture;
	protected delegateResult function;
	protected bool show = true;
	protected bool showLog;

	// The parent's design rect as last drawn.
	Rect rtParent;
	List<NGElement> children = new List<NGElement>();

	public NGElement(NGGUI.LAYOUT layout, Rect rect, string textureName = null, bool showLog = false)
	{
		this.layout = layout;
		this.rect = rect;
		this.showLog = showLog;
		texture = Load(textureName);
		if(texture != null && rect.width == 0 && rect.height == 0)
		{
			this.rect.width = texture.width;
			this.rect.height = texture.height;
		}
	}

	static protected Texture Load(string textureName)
	{
		if(string.IsNullOrEmpty(textureName))
		{
			return null;
		}
		return (Texture)Resources.Load(textureName, typeof(Texture2D));
	}

	public virtual NGElement Add(NGElement child)
	{
		children.Add(child);
		return child;
	}

	public void Show(bool show = true)
	{
		this.show = show;
	}

	/// <summary>
	/// The design rect of r placed in this element's parent by this element's anchor.
	/// </summary>
	public Rect GetPosition(Rect r)
	{
		return NGGUI.InParent(layout, r, rtParent);
	}

	public void Draw(bool showLog = false)
	{
		DrawIn(NGGUI.DesignScreen(NGG.ratio), showLog);
	}

	void DrawIn(Rect parent, bool showLog)
	{
		if(!show)
		{
			return;
		}
		rtParent = parent;
		DrawMe(showLog || this.showLog);
		Rect me = GetPosition(rect);
		foreach(NGElement child in children.ToArray())
		{
			child.DrawIn(me, showLog);
		}
	}

	public virtual void DrawMe(bool showLog = false)
	{
		NGG.DrawTextureRatio(NGGUI.LAYOUT.LayoutLT, GetPosition(rect), texture, showLog);
	}
}

/// <summary>
/// A tap calls its function; while disabled it shows its disabled texture and takes no tap.
/// </summary>
public class NGButton : NGElement
{
	protected Texture textureDisable;

	public NGButton(NGGUI.LAYOUT layout, Rect rect, string textureName, delegateResult function = null, bool showLog = false) : base(layout, rect, textureName, showLog)
	{
		this.function = function;
		textureDisable = texture;
	}

	public NGButton(NGGUI.LAYOUT layout, Rect rect, string textureName, string textureDisableName, delegateResult function, bool showLog = false) : this(layout, rect, textureName, function, showLog)
	{
		textureDisable = Load(textureDisableName);
	}

	public void Enable(bool enable)
	{
		this.enable = enable;
	}

	public override void DrawMe(bool showLog = false)
	{
		if(!enable)
		{
			NGG.DrawTextureRatio(NGGUI.LAYOUT.LayoutLT, GetPosition(rect), textureDisable, showLog);
		}
		else if(NGG.ButtonRatio(NGGUI.LAYOUT.LayoutLT, GetPosition(rect), texture, showLog))
		{
			Clicked();
		}
	}

	protected virtual void Clicked()
	{
		if(function != null)
		{
			function(this);
		}
	}
}

/// <summary>
/// Shows its on or off texture; with a function, a tap turns it over (in a tab, turns it on) and
/// calls it. It may take taps in a touch rect of its own.
/// </summary>
public class NGToggleButton : NGButton
{
	internal NGTab tab;
	bool on = true;
	Texture textureOff;
	Rect touchRect;

	public NGToggleButton(NGGUI.LAYOUT layout, Rect rect, string textureOn, string textureOffName, delegateResult function = null, bool showLog = false) : base(layout, rect, textureOn, function, showLog)
	{
		textureOff = Load(textureOffName);
		touchRect = this.rect;
	}

	public NGToggleButton(NGGUI.LAYOUT layout, Rect rect, Rect touchRect, string textureOn, string textureOffName, delegateResult function = null, bool showLog = false) : this(layout, rect, textureOn, textureOffName, function, showLog)
	{
		this.touchRect = touchRect;
	}

	public void On()
	{
		on = true;
	}

	public void Off()
	{
		on = false;
	}

	public override void DrawMe(bool showLog = false)
	{
		NGG.DrawTextureRatio(NGGUI.LAYOUT.LayoutLT, GetPosition(rect), on ? texture : textureOff, showLog);
		if(function != null && NGG.ButtonRatio(NGGUI.LAYOUT.LayoutLT, GetPosition(touchRect), null, showLog))
		{
			Clicked();
		}
	}

	protected override void Clicked()
	{
		if(tab != null)
		{
			tab.Select(this);
		}
		else
		{
			on = !on;
		}
		base.Clicked();
	}
}

/// <summary>
/// A group of toggles of which one is on: the first added, then the last tapped.
/// </summary>
public class NGTab : NGElement
{
	List<NGToggleButton> toggles = new List<NGToggleButton>();

	public NGTab(NGGUI.LAYOUT layout, Rect rect) : base(layout, rect)
	{
	}

	public override NGElement Add(NGElement child)
	{
		NGToggleButton toggle = (NGToggleButton)child;
		toggle.tab = this;
		toggles.Add(toggle);
		if(toggles.Count == 1)
		{
			toggle.On();
		}
		else
		{
			toggle.Off();
		}
		return base.Add(child);
	}

	/// <summary>
	/// Turns the toggle at index on, the others off, without calling its function.
	/// </summary>
	public void ClickTab(int index)
	{
		Select(toggles[index]);
	}

	internal void Select(NGToggleButton selected)
	{
		foreach(NGToggleButton toggle in toggles)
		{
			if(toggle == selected)
			{
				toggle.On();
			}
			else
			{
				toggle.Off();
			}
		}
	}
}

/// <summary>
/// A field that shows its text (masked for a password); a tap calls its function.
/// </summary>
public class NGEdit : NGButton
{
	string text;
	GUIStyle gs;
	bool password;

	public NGEdit(NGGUI.LAYOUT layout, Rect rect, string textureName, string text, GUIStyle gs, delegateResult function = null, bool password = false) : base(layout, rect, textureName, function)
	{
		this.text = text;
		this.gs = gs;
		this.password = password;
	}

	public string GetText()
	{
		return text;
	}

	public void ChangeText(string text)
	{
		this.text = text;
	}

	public override void DrawMe(bool showLog = false)
	{
		if(function == null)
		{
			NGG.DrawTextureRatio(NGGUI.LAYOUT.LayoutLT, GetPosition(rect), texture, showLog);
		}
		else
		{
			base.DrawMe(showLog);
		}
		if(0 < text.Length)
		{
			NGG.LabelRatio(NGGUI.LAYOUT.LayoutLT, GetPosition(rect), password ? new string('*', text.Length) : text, gs);
		}
	}
}
