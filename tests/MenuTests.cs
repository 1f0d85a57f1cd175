/*
 * Drives the menu scene through taps and frames, then checks the mode MainGUI ends in, what was
 * drawn and what PlayerPrefs keeps. Each test seeds PlayerPrefs before starting the scene, because
 * the scene reads them on start. Engine.Reset followed by Start restarts the scene while
 * PlayerPrefs stay, which is how the tests check that values persist across launches.
 */
using UnityEngine;
using Xunit;

public class MenuTests : MenuScene
{
	[Fact]
	public void ThemeChoiceOpensTheGarageFirstThenTheStageList()
	{
		// The first theme choice opens the garage. Only after its OK does the same theme button
		// lead to the stage list in MENU mode.
		StartAtMainMenu();
		TapOn("Main/bttn-play");
		Assert.True(Drew("Text_playmode"));
		TapOn("Theme/original-playmode-normal");
		Assert.Equal(MainGUI.GUIMode.GARAGE, gui.GetMode());
		Assert.Equal(GameController.GameMode.NORMAL, camera.GetComponent<GameController>().GetGameMode());
		Frames();
		TapOn("original-garage/garage-bttn ok");
		Assert.Equal(MainGUI.GUIMode.THEME, gui.GetMode());
		Frames();
		TapOn("Theme/original-playmode-normal");
		Assert.Equal(MainGUI.GUIMode.MENU, gui.GetMode());
		// BackMode is called directly, and the frame lets the main view redraw before its back
		// button is tapped.
		gui.BackMode();
		Frames();
		TapOn("Main/back");
		Assert.Equal(MainGUI.GUIMode.MAIN_MENU, gui.GetMode());
	}

	[Fact]
	public void TheStageListShowsRecordsAndATapWithFuelPlaysTheStage()
	{
		// ShowGarage set to 1 lets the theme tap go straight to the stage list. Easy stage 2 is
		// seeded with award 3 and lap time 12345, which draws as 02:03.45, so the digit 3 appears
		// exactly once.
		PlayerPrefs.SetInt("ShowGarage", 1);
		PlayerPrefs.SetInt("EasyAward 2", 3);
		PlayerPrefs.SetInt("EasyLap Time 2", 12345);
		StartAtMainMenu();
		OilManager oil = camera.GetComponent<OilManager>();
		// The count starts at five (see the fuel test), so four successful uses leave one. The
		// stage tap spends that last one, and OilCount then reads 0.
		Assert.True(oil.UseCount() && oil.UseCount() && oil.UseCount() && oil.UseCount());
		TapOn("Main/bttn-play");
		TapOn("Theme/original-playmode-easy");
		Frames();
		Assert.Equal(29, Count("Stage/original-stage-trophy00"));
		Assert.Equal(1, Count("Stage/original-stage-trophy03"));
		Assert.Equal(1, Count("Stage/timenum-3"));

		TapOn("Stage/original-stage-trophy03");
		Assert.Equal(MainGUI.GUIMode.PLAY, gui.GetMode());
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal("game_stage2", Loading.sceneName);
		Assert.Equal(0, PlayerPrefs.GetInt("OilCount"));

		gui.SetMode(MainGUI.GUIMode.MENU);
		Frames();
		// With no fuel left, tapping a stage opens the shop instead of loading it.
		TapOn("Stage/original-stage-trophy00");
		Assert.Equal(MainGUI.GUIMode.SHOP, gui.GetMode());

		Engine.Reset();
		// After a restart the count is still empty, which shows it was saved.
		Start();
		Assert.Equal(0, camera.GetComponent<OilManager>().GetTotalCount());
	}

	[Fact]
	public void TheGarageLocksCarsByTrophiesAndKeepsTheChosenCar()
	{
		// Three trophies in each of nine master stages leave exactly one car locked.
		for(int stage = 1; stage <= 9; stage++)
		{
			PlayerPrefs.SetInt("MasterAward " + stage, 3);
		}
		StartAtMainMenu();
		gui.SetMode(MainGUI.GUIMode.GARAGE);
		Frames();
		Assert.Equal(1, Count("original-garage/garage-lock"));
		Assert.True(Drew("original-garage/trophy num-2") && Drew("original-garage/trophy num-7"));

		// Picking a car sets the car index and the Car preference, and the garage stays open.
		TapOn("original-garage/garage- bttn pr911");
		Assert.Equal(1, RP3D.GetCarIndex());
		TapOn("original-garage/garage- bttn jeep");
		Assert.Equal(2, PlayerPrefs.GetInt("Car"));
		Assert.Equal(MainGUI.GUIMode.GARAGE, gui.GetMode());
	}

	[Fact]
	public void TheFuelBarRefillsKeepsItsCountAndOpensTheShop()
	{
		StartAtMainMenu();
		OilManager oil = camera.GetComponent<OilManager>();
		Assert.True(oil.UseCount());
		Assert.Equal(4, oil.GetTotalCount());
		// The refill arrives only after the first 179 frames have passed, within the next three.
		Frames(179, 1);
		Assert.Equal(4, oil.GetTotalCount());
		Frames(3, 1);
		Assert.Equal(5, oil.GetTotalCount());

		oil.UseCount();
		// The bought unit brings the count back to five, and that survives a restart. The test
		// expects it to be counted in CashOilCount.
		oil.ChangeOilCount(1);
		Engine.Reset();
		Start();
		oil = camera.GetComponent<OilManager>();
		Assert.Equal(5, oil.GetTotalCount());
		Assert.True(oil.UseCount() && oil.UseCount());
		Assert.Equal(1, PlayerPrefs.GetInt("CashOilCount"));

		gui.SetMode(MainGUI.GUIMode.THEME);
		Frames();
		// The digit drawn right after the plus sign is the cash count, 1.
		int plus = Engine.drawn.FindIndex(d => d.what == "Main/original-oilbar-Plus");
		Assert.Equal("Game/num1", Engine.drawn[plus + 1].what);
		TapOn("Main/original-oilbar-oilbar");
		Assert.Equal(MainGUI.GUIMode.SHOP, gui.GetMode());
		Assert.True(Drew("Game/original-play-heartNum-1"));
	}

	[Fact]
	public void TheTutorialFollowsThePlayersMoves()
	{
		StartAtMainMenu();
		GameObject zone = new GameObject("Parking");
		// The parking zone reports to the camera's TutorialTrigger, so the later MsgEntered
		// reaches the tutorial.
		zone.AddComponent<TutorialTriggerParkingZone>().trigger = camera.GetComponent<TutorialTrigger>();
		camera.GetComponent<GameController>().LoadStage(1);
		Frames();
		Assert.True(Drew("Tutorial/DRAG"));

		// After the drag the tutorial waits in ZOOMIN. A zoom-in followed by a zoom-out moves it
		// on to HANDLE1.
		camera.SendMessage("MsgZoomIn");
		camera.SendMessage("MsgDrag");
		Frames(20);
		Assert.Equal(MainGUI.TutorialState.ZOOMIN, gui.GetTutorialState());
		camera.SendMessage("MsgZoomIn");
		Frames(20);
		camera.SendMessage("MsgZoomOut");
		Frames(20);
		Assert.Equal(MainGUI.TutorialState.HANDLE1, gui.GetTutorialState());
		camera.SendMessage("SetAngleHandler", 15f);
		Frames(20);
		camera.SendMessage("SetDownHandler", true);
		Frames(20);
		Assert.Equal(MainGUI.TutorialState.HANDLE2, gui.GetTutorialState());
		// Releasing the handle keeps HANDLE2 until more frames pass, after which the tutorial
		// ends.
		camera.SendMessage("SetDownHandler", false);
		Frames(20);
		Assert.Equal(MainGUI.TutorialState.HANDLE2, gui.GetTutorialState());
		Frames(50);
		Assert.Equal(MainGUI.TutorialState.NONE, gui.GetTutorialState());

		zone.SendMessage("MsgEntered", 6);
		Frames();
		Assert.True(Drew("Tutorial/BACK"));
	}

	[Fact]
	public void TheCreditGoesBackOnATap()
	{
		StartAtMainMenu();
		TapOn("Main/bttn-credit");
		Assert.True(Drew("Main/original-credit"));
		TapOn("Main/original-credit");
		Assert.Equal(MainGUI.GUIMode.MAIN_MENU, gui.GetMode());
	}

	[Fact]
	public void BillingSupportReachesMainGUIWhichAsksForTheInventory()
	{
		// Start alone, without reaching the main menu, is enough to trigger the inventory query.
		// The test engine records the event name among its drawn items.
		Start();
		Assert.True(Drew("queryInventorySucceededEvent"));
	}
}
