/*
 * Exercises the NG widgets on their own: Layout arithmetic, hit testing, toggles in a tab, masked
 * edits, digit drawing, JSON parsing and the garage car button. Each widget is drawn through Host
 * and read back from the engine's drawn list.
 */
using System.Collections.Generic;
using NG;
using UnityEngine;
using Xunit;

public class NGTests : Scene
{
	[Fact]
	public void LayoutPlacesTheParentOnTheScreenThenTheChildInIt()
	{
		Rect parent = new Rect(150, 220, 600, 49);
		// On the 1280 by 800 screen, CT centres the parent horizontally: x = (1280 - 600) / 2 +
		// 150 = 490, and y = 220. The LT child then adds its own offset, y = 220 + 98 = 318, and
		// keeps its own size.
		Assert.Equal(new Rect(490, 318, 802, 49), NGGUI.Layout(NGGUI.LAYOUT.LayoutCT, parent, NGGUI.LAYOUT.LayoutLT, new Rect(0, 98, 802, 49)));
		Assert.Equal(new Rect(1180, 700, 100, 100), NGGUI.Layout(NGGUI.LAYOUT.LayoutRB, new Rect(0, 0, 100, 100), NGGUI.LAYOUT.LayoutCC, new Rect(0, 0, 100, 100)));
		Assert.Equal(new Rect(0, 350, 100, 100), NGGUI.Layout(NGGUI.LAYOUT.LayoutLC, new Rect(0, 0, 100, 100), NGGUI.LAYOUT.LayoutLT, new Rect(0, 0, 100, 100)));

		// With ratio 0.5 on a 640 by 400 screen, sizes and offsets are halved. 91 becomes 45.5, x
		// = (640 - 45.5) / 2 - 443 * 0.5 = 75.75, and y = 400 - 45.5 - 20 * 0.5 = 344.5.
		NGG.SetRatio(0.5f);
		Screen.height = 400;
		Screen.width = 640;
		Host.Draw(new NGElement(NGGUI.LAYOUT.LayoutCB, new Rect(-443, 20, 91, 91), "Main/back"));
		Assert.Equal(new Rect(75.75f, 344.5f, 45.5f, 45.5f), Where("Main/back"));
	}

	[Fact]
	public void ATapCallsAnEnabledButtonOnly()
	{
		List<NGElement> clicked = new List<NGElement>();
		NGElement view = new NGElement(NGGUI.LAYOUT.LayoutCT, new Rect(0, 0, 1280, 800));
		NGButton button = (NGButton)view.Add(new NGButton(NGGUI.LAYOUT.LayoutLT, new Rect(100, 100, 0, 0), "a", "a-grey", e => clicked.Add(e)));
		Host.Draw(view);
		// The zero width and height come out as 64 by 64. A tap at (10, 10) falls outside that
		// rect and calls nothing.
		Assert.Equal(new Rect(100, 100, 64, 64), Where("a"));
		Engine.Tap(10, 10);
		Frames();
		Assert.Empty(clicked);
		TapOn("a");
		Assert.Equal(new NGElement[] { button }, clicked);

		// A disabled button draws its grey image and ignores taps.
		button.Enable(false);
		Frames();
		TapOn("a-grey");
		Assert.Single(clicked);
	}

	[Fact]
	public void ATabKeepsOneToggleOn()
	{
		List<NGElement> clicked = new List<NGElement>();
		NGTab tab = new NGTab(NGGUI.LAYOUT.LayoutLT, new Rect(0, 0, 300, 50));
		tab.Add(new NGToggleButton(NGGUI.LAYOUT.LayoutLT, new Rect(0, 0, 100, 50), "one-on", "one-off", e => clicked.Add(e)));
		// The second toggle's extra rect is taller than its image. The tap at (150, 150), below
		// every drawn image, therefore still hits it.
		NGToggleButton two = (NGToggleButton)tab.Add(new NGToggleButton(NGGUI.LAYOUT.LayoutLT, new Rect(100, 0, 100, 50), new Rect(100, 0, 100, 200), "two-on", "two-off", e => clicked.Add(e)));
		Host.Draw(tab);
		Assert.True(Drew("one-on") && Drew("two-off"));

		Engine.Tap(150, 150);
		Frames(2);
		Assert.True(Drew("one-off") && Drew("two-on"));
		Assert.Equal(new NGElement[] { two }, clicked);

		// ClickTab switches which toggle is on without calling the callback.
		tab.ClickTab(0);
		Frames();
		Assert.True(Drew("one-on") && Drew("two-off"));
		Assert.Single(clicked);
	}

	[Fact]
	public void APasswordFieldIsMasked()
	{
		NGElement view = new NGElement(NGGUI.LAYOUT.LayoutLT, new Rect(0, 0, 1280, 800));
		NGEdit id = (NGEdit)view.Add(new NGEdit(NGGUI.LAYOUT.LayoutLT, new Rect(0, 0, 200, 50), "field", "kim", new GUIStyle()));
		NGEdit pw = (NGEdit)view.Add(new NGEdit(NGGUI.LAYOUT.LayoutLT, new Rect(0, 100, 200, 50), "field", "", new GUIStyle(), e => { }, true));
		pw.ChangeText("secret");
		Host.Draw(view);
		Assert.True(Drew("kim"));
		// Six asterisks stand for the six characters, while GetText still returns the plain text.
		Assert.True(Drew("******"));
		Assert.Equal("secret", pw.GetText());
	}

	[Fact]
	public void NumbersAndTimesAreDrawnDigitByDigit()
	{
		NGElement view = new NGElement(NGGUI.LAYOUT.LayoutLT, new Rect(0, 0, 1280, 800));
		NGNum num = (NGNum)view.Add(new NGNum(NGGUI.LAYOUT.LayoutLT, new Rect(10, 10, 20, 30), "n{0}", 7, 2));
		num.ChangeNumber(105);
		NGTime time = (NGTime)view.Add(new NGTime(NGGUI.LAYOUT.LayoutLT, new Rect(0, 100, 0, 0), "t{0}", 0, 0, true));
		// 12345 counts hundredths of a second, so 123.45 seconds draws as 02:03.45, with separate
		// images for the colon and the dot.
		time.ChangeTime(12345);
		Host.Draw(view);
		Assert.Equal(new string[] { "n1", "n0", "n5", "t0", "t2", "tcolon", "t0", "t3", "tdot", "t4", "t5" }, Engine.drawn.ConvertAll(d => d.what));
		// The third digit sits at x 74 and is drawn 30 wide.
		Assert.Equal(new Rect(74, 10, 30, 30), Engine.drawn[2].rect);
	}

	[Fact]
	public void JsonReadsEachRecordOfAList()
	{
		NGJson json = new NGJson("[{\"nick\":\"kim\",\"stage\":3},{\"nick\":\"lee\",\"stage\":12}]");
		Assert.Equal(2, json.GetCount());
		Assert.Equal("lee", json.GetData(1, "nick"));
		// Values come back as strings even when the JSON holds a number.
		Assert.Equal("3", json.GetData(0, "stage"));
	}

	[Fact]
	public void ALockedCarCanNotBeSelected()
	{
		int clicks = 0;
		RPCarButton car = new RPCarButton(NGGUI.LAYOUT.LayoutCT, new Rect(0, 153, 301, 466), "car", e => clicks++);
		car.Lock();
		// Selecting a locked car draws the lock but no select frame, and a tap on it calls
		// nothing.
		car.Select();
		Host.Draw(car);
		Assert.True(Drew("original-garage/garage-lock"));
		Assert.False(Drew("original-garage/garage- select frame"));
		TapOn("car");
		Assert.Equal(0, clicks);

		car.Lock(false);
		car.Select();
		Frames();
		Assert.True(Drew("original-garage/garage- select frame"));
		Assert.False(Drew("original-garage/garage-lock"));
	}
}
