/*
 * Tests the game's engine-side scripts against the stubs. Each fact builds game objects in the
 * Scene it inherits and runs frames. It then checks what was drawn, where transforms ended up,
 * plug-in flags, or returned values. Several facts set static stub state, such as Screen size,
 * Resources.assets or CrossPlugin.shown, before acting.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EngineScriptsTests : Scene
{
	[Fact]
	public void DFGUIPlacesByAnchorAndScalesByScreen()
	{
		Rect parent = new Rect(10, 20, 200, 100);
		Rect child = new Rect(5, 6, 50, 40);
		Assert.Equal(new Rect(15, 26, 50, 40), DFGUI.InParent(DFGUI.LayOut.LeftTop, child, parent));
		// The expected values show offsets counting inward from the chosen corner. Center gives 10
		// + (200 − 50) / 2 + 5 = 90 and 20 + (100 − 40) / 2 + 6 = 56. RightBottom gives 10 + 200 −
		// 50 − 5 = 155 and 20 + 100 − 40 − 6 = 74.
		Assert.Equal(new Rect(90, 56, 50, 40), DFGUI.InParent(DFGUI.LayOut.Center, child, parent));
		Assert.Equal(new Rect(155, 74, 50, 40), DFGUI.InParent(DFGUI.LayOut.RightBottom, child, parent));

		Screen.width = 712;
		Screen.height = 400;
		// Fixing the horizontal gives 712 / 1424 = 0.5, and the height ratio 400 / 800 is 0.5 too,
		// so the matrix's y scale matches.
		DFGUI.Init(new Vector2(1424, 800), DFGUI.FixedType.Horizontal);
		Assert.Equal(0.5f, DFGUI.scale.x);
		Assert.Equal(0.5f, DFGUI.mat.m11);
	}

	[Fact]
	public void DFInputTurnsATouchIntoGUICoordinates()
	{
		DFGUI.Init(new Vector2(640, 400), DFGUI.FixedType.Vertical);
		// With the stub's default 800-pixel-high screen, y is 700 from the top and so 100 from the
		// bottom. Scaling by 400 / 800 = 0.5 gives 50, as x gives 100 × 0.5 = 50.
		Engine.SetTouches(new Touch { position = new Vector2(100, 700), phase = TouchPhase.Began, fingerId = 3 });
		DFTouch t = DFInput.GetTouch(0);
		Assert.Equal(new Vector2(50, 50), t.position);
		Assert.Equal(DFTouch.TouchPhase.Began, t.phase);
		Assert.Equal(3, t.id);
	}

	[Fact]
	public void GetShuffleIsAPermutation()
	{
		int[] shuffle = DFMath.GetShuffle(3, 9);
		// Sorted, the shuffle is 3 through 9, seven values, so both bounds are included.
		Assert.Equal(Enumerable.Range(3, 7), shuffle.OrderBy(i => i));
	}

	[Fact]
	public void LoadingShowsTheLoadingScreenAndLoadsTheScene()
	{
		GameObject go = new GameObject("Loading");
		Loading.sceneName = "game_stage3";
		go.AddComponent<Loading>();
		LoadingGUI gui = go.AddComponent<LoadingGUI>();
		gui.loadingImg = new Texture[] { new Texture2D(1, 1), new Texture2D(1, 1) };
		gui.loadingImg[1].name = "loading1";
		Frames();
		Assert.True(Drew("loading1"));
		Assert.Equal("game_stage3", Application.loadedLevelName);
	}

	[Fact]
	public void SmothFollowKeepsBehindTheTargetAndBacksOffWithSpeed()
	{
		GameObject carObject = new GameObject("Car");
		carObject.AddComponent<Car>();
		SmothFollow follow = new GameObject("Camera").AddComponent<SmothFollow>();
		follow.target = carObject.transform;
		follow.angle = 0;
		follow.minDistance = 5;
		follow.maxDistance = 10;
		Frames();
		Assert.Equal(-9, follow.transform.position.z, 3);
		Assert.Equal(0, follow.transform.eulerAngles.y, 3);

		follow.SetSmoothMode(true);
		carObject.transform.position = new Vector3(0, 0, 0.225f);
		Frames();
		Assert.Equal(7.5f, follow.distance, 3);
		Assert.Equal(0.225f - 7.5f, follow.transform.position.z, 3);
	}

	[Fact]
	public void StageBoardShowsHidesAndLabelsTheStage()
	{
		GameObject panel = new GameObject("Panel");
		GameObject label = new GameObject("Label stage");
		label.transform.parent = panel.transform;
		UILabel text = label.AddComponent<UILabel>();
		StageBoard board = new GameObject("Board").AddComponent<StageBoard>();
		board.target = panel;
		board.Hide();
		// Hide deactivates the target panel, and Show activates it again.
		Assert.False(panel.activeSelf);
		board.Show();
		Assert.True(panel.activeSelf);
		board.ChangeStage(12);
		// The number lands in the UILabel on the panel's child named "Label stage".
		Assert.Equal("12", text.text);
	}

	[Fact]
	public void DemoOpensTheCrossPromotionOnlyInTheChinaVersion()
	{
		new GameObject("Demo").AddComponent<Demo>();
		CrossPlugin.shown = false;
		Engine.PressKey(KeyCode.Escape);
		Frames();
		Assert.False(CrossPlugin.shown);

		// Once this key is present, Resources.Load hands back this object. Without it, the stub
		// returns null for any Prefabs/ path, so the first Escape shows nothing.
		Resources.assets["Prefabs/ChinaVersion"] = new GameObject("ChinaVersion");
		Engine.PressKey(KeyCode.Escape);
		Frames();
		Assert.True(CrossPlugin.shown);
	}

	[Fact]
	public void TestKoShowsTheConfiguredLanguageOrItsDefault()
	{
		GameObject go = new GameObject("Ko");
		Config config = go.AddComponent<Config>();
		go.AddComponent<TestKo>();
		Frames();
		// With no Language key set, the default text "Hello" is drawn.
		Assert.True(Drew("Hello"));

		config.keys = new string[] { "Language" };
		config.values = new string[] { "안녕하세요" };
		Frames();
		Assert.True(Drew("안녕하세요"));
	}

	[Fact]
	public void MD5HashIsTheHexDigest()
	{
		// The standard MD5 digest of "password", in lowercase hex.
		Assert.Equal("5f933566e6a228758725650790720349", DFSecurity.MD5Hash("password"));
	}
}
