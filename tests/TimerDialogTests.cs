/*
 * Checks the level HUD, the timer and the end dialogs by loading scenes through Play, clicking
 * objects or sending messages, and reading their states back as strings of 0s and 1s. Level1 loads
 * scene 3, clicks its start board and runs two more frames, so most cases begin with the timer
 * already going. Dialogs instead loads a level whose build callback adds a filled GameDialogs and
 * an AircraftPropeller radar. The TimeController flags are static, so a case that depends on them
 * sets them itself before or after loading.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TimerDialogTests
{
	/// <summary>
	/// Packs flags into a digit string, e.g. (true, false, true) gives "101", so one Assert.Equal
	/// compares many states and shows which position differs.
	/// </summary>
	static string Bits(params bool[] b) { return string.Concat(b.Select(x => x ? 1 : 0)); }
	/// <summary>
	/// An object counts as on when its RadarSystem is enabled; objects made by Fill always carry
	/// one.
	/// </summary>
	static bool On(GameObject g) { return g.GetComponent<RadarSystem>().enabled; }

	/// <summary>Level 1 with its start board clicked and the timer started.</summary>
	static TimeController Level1()
	{
		Play.Load(3);
		// The first frame after this click swaps the loading panel for the HUD, as the start board
		// case below checks.
		Play.Click(GameObject.Find("startboard"));
		Play.Frames(2);
		return Play.MainCamera.GetComponent<TimeController>();
	}

	/// <summary>A level with GameDialogs filled and an AircraftPropeller.</summary>
	static GameDialogs Dialogs(int level)
	{
		GameDialogs d = null;
		// d is only set once the build callback has run during loading, so it is read after
		// Play.Load returns.
		Play.Load(level, () => { d = Play.Dialogs(); Scenes.Obj("AircraftPropeller").AddComponent<RadarSystem>(); });
		return d;
	}

	[Fact]
	public void StartBoardClickShowsLoadingThenTheHudAndTheRobotRadar()
	{
		Play.Load(3);
		Play.Click(GameObject.Find("startboard"));
		// Right after the click the mission dialog is gone and loading shows, but the HUD time is
		// not up until one more frame has run.
		Assert.False(GameObject.Find("missiondialog"));
		Assert.True(GameObject.Find("loadingpanel"));
		Assert.False(GameObject.Find("time"));
		Play.Frames(1);

		var cam = Play.MainCamera;
		Assert.False(GameObject.Find("loadingpanel"));
		Assert.True(GameObject.Find("time") && GameObject.Find("reward"));
		Assert.True(GameObject.Find("controllers/pause").GetComponent<BoxCollider>().enabled);
		Assert.True(cam.GetComponent<TimeController>().enabled);
		Assert.True(On(GameObject.Find("robot1")));
	}

	[Fact]
	public void StartBoardOnlyByItsOwnClickAndTheRadarOfTheLevelsVehicle()
	{
		// Each expected string covers the eight marks built below: robot, truck and propeller
		// radars, then the five plane control images. Level 4 turns on only the truck radar, level
		// 5 the propeller and all plane images, and level 18 none.
		foreach (var (level, expected) in new[] { (4, "01000000"), (5, "00111111"), (18, "00000000") })
		{
			LevelStart s = null;
			Play.Load(level, () =>
			{
				var cam = Scenes.MainCamera();
				// Filled, then disabled so that its own Update does not run during the check.
				Play.Fill(cam.AddComponent<TimeController>()).enabled = false;
				Scenes.Box("pause", 300, 200, cam.transform).tag = "pause";
				Scenes.Obj("AircraftPropeller").AddComponent<RadarSystem>();
				s = cam.AddComponent<LevelStart>();
				// LSB is set before Fill, and Fill skips set fields, so it keeps this clickable
				// box.
				s.LSB = Scenes.Box("LSB", 0, 0, cam.transform);
				// A separate box whose click must leave the mission dialog open.
				Scenes.Box("other", 200, 0, cam.transform);
				Play.Fill(s);
			});
			var marks = new Behaviour[] { s.robot.GetComponent<RadarSystem>(), s.truck.GetComponent<RadarSystem>(),
				GameObject.Find("AircraftPropeller").GetComponent<RadarSystem>() }
				.Concat(new[] { s.bgC, s.breakC, s.handleC, s.leftC, s.rightC }.Select(g => (Behaviour)g.GetComponent<Image>())).ToArray();
			// All marks start off, so any that end on were turned on by the LSB click.
			foreach (var m in marks) m.enabled = false;

			Play.Click(GameObject.Find("other"));
			Play.Frames(1);
			Assert.True(s.MD.activeSelf);
			Play.Click(s.LSB);
			Play.Frames(1);
			Assert.False(s.MD.activeSelf);
			Assert.Equal(expected, Bits(marks.Select(m => m.enabled).ToArray()));
		}
	}

	[Fact]
	public void TimerCountsDownAndOpensTimesUpOnce()
	{
		// Set true first to show that loading level 1 resets it to false.
		TimeController.isCar = true;
		var t = Level1();
		Assert.Equal("199 / 200", t.timeTM.text);
		Assert.Equal("100$", t.cash.text);
		Assert.False(TimeController.isCar);
		Assert.Same(t.Car.transform, t.carCam.GetComponent<RCCCarCamera>().playerCar);
		Assert.True(t.joyStick.activeSelf && t.carBtn.activeSelf);

		var timesup = t.GetComponent<GameDialogs>().timesup;
		// Set below one 0.1-second frame, so the next frame runs the time out.
		t.timeToCompleteLevel = 0.05f;
		Play.Frames(1);
		Assert.True(timesup.activeSelf && TimeController.isTimeOver);
		Assert.Equal(0f, Time.timeScale);
		// After the dialog is closed by hand, two more frames must not reopen it.
		timesup.SetActive(false);
		Play.Frames(2);
		Assert.False(timesup.activeSelf);
	}

	[Fact]
	public void TruckLevelAimsTheCarCameraAtTheTruckWithItsTimeAndReward()
	{
		// Both flags are cleared first, so the assert shows level 4 setting them.
		TimeController.isCar = TimeController.isTruck = false;
		TimeController t = null;
		Play.Load(4, () => { Play.Dialogs(); t = Play.Fill(Play.MainCamera.AddComponent<TimeController>()); });

		var chase = t.carCam.GetComponent<RCCCarCamera>();
		Assert.True(TimeController.isCar && TimeController.isTruck);
		Assert.Same(t.loadedTruck.transform, chase.playerCar);
		Assert.Same(t.loadedTruck.GetComponent<Rigidbody>(), chase.playerRigid);
		// Distance and height are compared as a pair, so one failure shows both values.
		Assert.Equal((16.93f, 8f), (chase.distance, chase.height));
		Assert.Equal("199 / 200", t.timeTM.text);
		Assert.Equal("500$", t.cash.text);
	}

	[Fact]
	public void SettingsShowsTheControlButtons0Point1SecondApartAndNotWhileTimeStands()
	{
		var t = Level1();
		GameObject[] b = { t.cartilt, t.carsteer, t.carbutton };
		Play.Click(t.settings);
		// Before any frame no button shows, then one more each 0.1-second frame; i = 2 expects
		// "110" and i = 3 "111".
		for (int i = 0; i < 4; i++)
		{
			Assert.Equal(new string('1', i).PadRight(3, '0'), Bits(b.Select(g => g.activeSelf).ToArray()));
			Play.Frames(1);
		}

		foreach (var g in b) g.SetActive(false);
		// With timeScale 0 the same click followed by three frames shows none.
		Time.timeScale = 0;
		Play.Click(t.settings);
		Play.Frames(3);
		Assert.Equal("000", Bits(b.Select(g => g.activeSelf).ToArray()));
	}

	[Fact]
	public void EachControlButtonSetsItsFlagAndCameraAndBackKeyWork()
	{
		var t = Level1();
		GameObject[] b = { t.cartilt, t.carsteer, t.carbutton };
		for (int i = 0; i < 3; i++)
		{
			foreach (var g in b) g.SetActive(true);
			Play.Click(b[i]);
			// Flags set in earlier rounds stay set, so button i adds its own flag: i = 1 expects
			// "110". Every click hides all three buttons.
			Assert.Equal(new string('1', i + 1).PadRight(3, '0'),
				Bits(TimeController.controlltilt, TimeController.controllsteer, TimeController.controllbutton));
			Assert.Equal("000", Bits(b.Select(g => g.activeSelf).ToArray()));
		}

		RCCCarChange.camerachange = true;
		Play.Click(t.camera);
		Assert.False(RCCCarChange.camerachange);
		// Releasing Escape loads scene 2 on the next frame.
		Engine.KeyUp(KeyCode.Escape);
		Play.Frames(1);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void CarAndRobotConvertionSwapRobotAndCar()
	{
		var t = Level1();
		var cam = t.GetComponent<Camera>();
		// Twelve flags in order: car and robot active, camera enabled, car camera active, car and
		// robot radar, joystick, car button, robot button, gas image, kkmh active, isCar.
		string State() => Bits(t.Car.activeSelf, t.Roboot.activeSelf, cam.enabled, t.carCam.activeSelf, On(t.Car), On(t.Roboot),
			t.joyStick.activeSelf, t.carBtn.activeSelf, t.robootBtn.activeSelf, t.gas.GetComponent<Image>().enabled, t.kkmh.activeSelf, TimeController.isCar);
		t.Roboot.transform.position = new Vector3(5, 2, 3);
		// carConvertion puts the car one unit above the robot: (5, 2, 3) becomes (5, 3, 3).
		t.gameObject.SendMessage("carConvertion");
		Assert.Equal("100110001111", State());
		Assert.Equal(new Vector3(5, 3, 3), t.Car.transform.position);

		t.Car.transform.position = new Vector3(7, 1, 9);
		// robootConvertion puts the robot exactly where the car was.
		t.gameObject.SendMessage("robootConvertion");
		Assert.Equal("011001110000", State());
		Assert.Equal(new Vector3(7, 1, 9), t.Roboot.transform.position);
	}

	[Fact]
	public void SuccessHidesTheRobotControlsAndSavesTheLevelOnlyUpward()
	{
		var d = Level1().GetComponent<GameDialogs>();
		// From 1 a success raises LevelOpen to 2; from 5 it stays 5, so the saved level only goes
		// up.
		PlayerPrefs.SetInt("LevelOpen", 1);
		d.Dia_Success();
		Assert.True(d.success.activeSelf && d.allBG.activeSelf && TimeController.isGamePaused);
		Assert.Equal("000", Bits(On(d.robot), d.joyStick.activeSelf, d.carConverButton.activeSelf));
		Assert.False(GameObject.Find("controllers/pause"));
		Assert.Equal(2, PlayerPrefs.GetInt("LevelOpen"));

		PlayerPrefs.SetInt("LevelOpen", 5);
		d.Dia_Success();
		Assert.Equal(5, PlayerPrefs.GetInt("LevelOpen"));
	}

	[Fact]
	public void FailedGameOverTimesUpHideTheControlsOfTheLevelsActiveVehicle()
	{
		// robot radar, joystick, car button, car radar, car controls, robot button, truck radar, propeller, plane images
		foreach (var (level, car, truck, dialog, expected) in new[] {
			(7, false, false, "Failed", "000110111"), (10, true, false, "GameOver", "111000111"),
			(14, true, true, "TimesUp", "111001111"), (8, true, true, "TimesUp", "111101011"),
			(16, false, false, "GameOver", "000111111"), (9, false, false, "TimesUp", "111111100"),
			(18, true, true, "GameOver", "111111111") })
		{
			var d = Dialogs(level);
			// Set after loading, because loading a level can reset them, as level 1 does with
			// isCar.
			TimeController.isCar = car;
			TimeController.isTruck = truck;
			// The dialog name picks both the message, e.g. Dia_TimesUp, and the object expected
			// active, its lower-case name, e.g. timesup.
			d.gameObject.SendMessage("Dia_" + dialog);
			Assert.True(GameObject.Find(dialog.ToLower()) && d.allBG.activeSelf);
			var plane = new[] { d.planebagControll, d.planebreakControll, d.planehandleControll, d.planeleftControll, d.planerightControll };
			Assert.Equal(expected, Bits(On(d.robot), d.joyStick.activeSelf, d.carConverButton.activeSelf, On(d.car),
				d.carControls.activeSelf, d.robootConvertButton.activeSelf, On(d.truck),
				On(GameObject.Find("AircraftPropeller")), plane.Any(g => g.GetComponent<Image>().enabled)));
		}
	}

	[Fact]
	public void ResumeClosesThePauseAndRestoresControlsAndTime()
	{
		var t = Level1();
		// Pausing first, so Resume has a paused dialog and stopped time to undo.
		Play.Click(t.buttonPaused);
		t.GetComponent<GameDialogs>().Btn_Resume();
		Assert.False(GameObject.Find("paused") || GameObject.Find("allBG"));
		Assert.True(t.joyStick.activeSelf && t.carBtn.activeSelf && On(t.Roboot));
		Assert.False(TimeController.isGamePaused);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void MainRestartAndNextLoadTheirScenes()
	{
		var d = Dialogs(9);
		// Restart sets the static restartcar flag and shows loading at once; the scene reloads on
		// the next frame, leaving a new GameDialogs.
		d.Btn_Restart();
		Assert.True(GameDialogs.restartcar && d.loading.activeSelf);
		Assert.False(d.joystickcontrols.activeSelf);
		Play.Frames(1);
		Assert.Equal(9, Application.loadedLevel);
		Assert.NotSame(d, Play.MainCamera.GetComponent<GameDialogs>());

		// Next from level 9 loads 10; Main from a fresh level 9 loads scene 0.
		Play.MainCamera.GetComponent<GameDialogs>().Btn_Next();
		Play.Frames(1);
		Assert.Equal(10, Application.loadedLevel);
		Dialogs(9).Btn_Main();
		Play.Frames(1);
		Assert.Equal(0, Application.loadedLevel);
	}
}
