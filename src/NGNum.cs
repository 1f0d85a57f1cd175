using UnityEngine;
using NG;

/// <summary>
/// A number drawn with one texture a digit, named by its format ({0} is the digit); digits are the
/// rect's height (or the texture's where it is 0), in the texture's proportions, gap apart.
/// </summary>
public class NGNum : NGElement
{
	string format;
	int gap;
	int number;

	public NGNum(NGGUI.LAYOUT layout, Rect rect, string format, int number = 0, int gap = 0) : base(layout, rect)
	{
		this.format = format;
		this.number = number;
		this.gap = gap;
	}

	public void ChangeNumber(int number)
	{
		this.number = number;
	}

	protected virtual string GetText()
	{
		return number.ToString();
	}

	public override void DrawMe(bool showLog = false)
	{
		Rect r = GetPosition(rect);
		foreach(char c in GetText())
		{
			Texture t = Load(string.Format(format, c == ':' ? "colon" : c == '.' ? "dot" : c.ToString()));
			r.height = 0 < rect.height ? rect.height : t.height;
			r.width = t.width * r.height / t.height;
			NGG.DrawTextureRatio(NGGUI.LAYOUT.LayoutLT, r, t, showLog);
			r.x += r.width + gap;
		}
	}
}

/// <summary>
/// A time in hundredths of a second, drawn as mm:ss (mm:ss.cc with hundredths) like NGNum.
/// </summary>
public class NGTime : NGNum
{
	int time;
	bool hundredths;

	public NGTime(NGGUI.LAYOUT layout, Rect rect, string format, int time, int gap = 0, bool hundredths = false) : base(layout, rect, format, 0, gap)
	{
		this.time = time;
		this.hundredths = hundredths;
	}

	public void ChangeTime(int time)
	{
		this.time = time;
	}

	protected override string GetText()
	{
		string text = string.Format("{0:00}:{1:00}", time / 6000, time / 100 % 60);
		return hundredths ? text + string.Format(".{0:00}", time % 100) : text;
	}
}
