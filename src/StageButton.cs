/*
 * Extends NGButton with an integer index fixed at construction and read back through GetIndex.
 */
using UnityEngine;
using NG;
using static NG.NGGUI;

public class StageButton : NGButton
{
	private int index;

	public StageButton(LAYOUT layout, Rect rect, string textureName, delegateResult function, int index) : base(layout, rect, textureName, function, false)
	{
		this.index = index;
	}

	public int GetIndex()
	{
		return index;
	}
}
