/*
 * Checks the main menu, level selection, excavator selection and the Mybutton hit test by loading
 * scenes, clicking objects and reading the logged ad and quit calls. Most helpers load a scene and
 * return the script on its main camera. Excavator and the HitChecker tests build their own scene
 * in the callback given to Play.Load. Saved values such as LevelOpen and myCash go into
 * PlayerPrefs before the load, so the scene sees them from its start.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	static mainmenu Menu()
	{
		Play.Load(0);
		return Play.MainCamera.GetComponent<mainmenu>();
	}

	/// <summary>
	/// Escape goes up and one frame runs. The back-key checks on the exit dialog and on the loaded
	/// level are made only after that frame.
	/// </summary>
	static void Back()
	{
		Engine.KeyUp(KeyCode.Escape);
		Play.Frames(1);
	}

	[Fact]
	public void PlayClickLoadsTheLevelSelection()
	{
		Play.Click(Menu().play);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void MenuCachesThenShowsAnInterstitialAndRequestsTheAdsAtStart()
	{
		Play.Load(1);
		// Scene 1 is loaded first, so loading scene 0 inside the capture logs the menu's start-up
		// calls over two frames. The cache call must appear before the show call.
		string log = Play.Log(() => { Application.LoadLevel(0); Play.Frames(2); });
		int cache = log.IndexOf("Chartboost.cacheInterstitial"), show = log.IndexOf("Chartboost.showInterstitial");
		Assert.True(cache >= 0 && cache < show);
		Assert.Contains("MobileAds.Initialize stand-in-app-id", log);
		Assert.Contains("GoogleMobileAdsDemoScript.RequestBanner", log);
		Assert.Contains("GoogleMobileAdsDemoScript.RequestInterstitial", log);
	}

	[Fact]
	public void MoreAppsAndFeedbackClicksCallTheAdNetwork()
	{
		var menu = Menu();
		// Each click is captured on its own log. That shows each button calls only its own
		// AdNetwork method, and neither leaves scene 0.
		string more = Play.Log(() => Play.Click(menu.moreapps)), feedback = Play.Log(() => Play.Click(menu.fb));
		Assert.Contains("AdNetwork.moreAppsLink", more);
		Assert.DoesNotContain("AdNetwork.SendFeedbackMail", more);
		Assert.Contains("AdNetwork.SendFeedbackMail", feedback);
		Assert.DoesNotContain("AdNetwork.moreAppsLink", feedback);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void BackKeyOpensTheExitDialogWithAnInterstitialAndYesQuits()
	{
		var menu = Menu();
		// Only the key press is logged here, so the interstitial must come from the back key
		// alone. Quit must wait for the yes click.
		string log = Play.Log(Back);
		Assert.True(menu.dialogexit.activeSelf);
		Assert.False(menu.play.activeSelf || menu.fb.activeSelf || menu.moreapps.activeSelf);
		Assert.Contains("GoogleMobileAdsDemoScript.ShowInterstitial", log);
		Assert.DoesNotContain("Application.Quit", log);
		Assert.Contains("Application.Quit", Play.Log(() => Play.Click(menu.yes)));
	}

	[Fact]
	public void ExitClickOpensTheExitDialogAndNoClosesIt()
	{
		var menu = Menu();
		Play.Click(menu.exit);

		Assert.True(menu.dialogexit.activeSelf);
		Assert.False(menu.play.activeSelf || menu.fb.activeSelf || menu.moreapps.activeSelf);
		Play.Click(menu.no);
		Assert.False(menu.dialogexit.activeSelf);
		Assert.True(menu.play.activeSelf && menu.fb.activeSelf && menu.moreapps.activeSelf);
	}

	[Fact]
	public void BtnPlayLoadsTheLevelSelection()
	{
		// MainButtons is added beside the menu and Btn_Play is called directly. The scene change
		// is checked one frame later.
		Menu().gameObject.AddComponent<MainButtons>().Btn_Play();
		Play.Frames(1);

		Assert.Equal(2, Application.loadedLevel);
	}

	static LevelSelection Selection(int saved)
	{
		// LevelOpen is saved before the load, so the selection reads the new value when its scene
		// starts.
		PlayerPrefs.SetInt("LevelOpen", saved);
		Play.Load(2);
		return Play.MainCamera.GetComponent<LevelSelection>();
	}

	static int Unlocked(LevelSelection s)
	{
		// A level counts as unlocked when its BoxCollider is on. The next test checks that locked
		// ones show their SpriteRenderer instead.
		return s.levels.Count(l => l.GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void ClickOnAnUnlockedLevelLoadsTheSceneOfThatName()
	{
		Play.Click(Selection(1).levels[0]);
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void SavedLevelOpenUnlocksThatManyButtonsWithZeroAsOneAndSixteenAsFifteen()
	{
		// With 3 saved, buttons 0 to 2 are unlocked and buttons 3 to 14 show their lock sprite.
		var s = Selection(3);
		Assert.Equal(3, Unlocked(s));
		for (int i = 0; i < 15; i++)
			Assert.Equal(i >= 3, s.levels[i].GetComponent<SpriteRenderer>().enabled);
		// A saved 0 unlocks one button and is written back as 1. A saved 16 unlocks fifteen, is
		// written back as 15 and logs no error.
		Assert.Equal(1, Unlocked(Selection(0)));
		Assert.Equal(1, PlayerPrefs.GetInt("LevelOpen"));
		string errors = Play.Errors(() => s = Selection(16));
		Assert.Equal(15, Unlocked(s));
		Assert.Equal(15, PlayerPrefs.GetInt("LevelOpen"));
		Assert.Equal("", errors);
	}

	[Fact]
	public void LockedLevelIsNotHitAndTheBackButtonOrKeyGoesTwoScenesDown()
	{
		var s = Selection(1);
		// With 1 saved, level 1's collider is off, so the click hits nothing: the scene stays 2
		// and loading stays hidden. The back button and the back key both then lead to scene 0.
		Play.Click(s.levels[1]);
		Assert.Equal(2, Application.loadedLevel);
		Assert.False(s.loading.activeSelf);
		Play.Click(s.backBtn);
		Assert.Equal(0, Application.loadedLevel);
		Selection(1);
		Back();
		Assert.Equal(0, Application.loadedLevel);
	}

	/// <summary>
	/// Scene 30 is built in the callback: arrow boxes 200 units left and right of the camera, a
	/// select box 200 below, then Play.Fill for the other fields. myCash is saved first so the
	/// script can read it.
	/// </summary>
	static excavatorselectionscript Excavator(int cash)
	{
		PlayerPrefs.SetInt("myCash", cash);
		excavatorselectionscript ex = null;
		Play.Load(30, () =>
		{
			var cam = Scenes.MainCamera();
			ex = cam.AddComponent<excavatorselectionscript>();
			ex.left = Scenes.Box("left", -200, 0, cam.transform);
			ex.right = Scenes.Box("right", 200, 0, cam.transform);
			Scenes.Box("select", 0, -200, cam.transform);
			Play.Fill(ex);
		});
		return ex;
	}

	static void Select() { Play.Click(GameObject.Find("select")); }

	/// <summary>
	/// Clicks one arrow, then the other, then runs a frame. The tests expect right then left to
	/// show the second excavator, and left then right the first.
	/// </summary>
	static void Browse(GameObject a, GameObject b)
	{
		Play.Click(a);
		Play.Click(b);
		Play.Frames(1);
	}

	/// <summary>
	/// red marks the second excavator and yellow the first. textLocked and prizeObj show together,
	/// only when the shown excavator is locked.
	/// </summary>
	static void AssertShown(excavatorselectionscript ex, bool second, bool locked)
	{
		Assert.Equal(second, ex.red.activeSelf);
		Assert.Equal(!second, ex.yellow.activeSelf);
		Assert.Equal(locked, ex.textLocked.activeSelf);
		Assert.Equal(locked, ex.prizeObj.activeSelf);
	}

	[Fact]
	public void SelectLoadsTheNextSceneWithTheFirstExcavatorAndShowsTheTotalScore()
	{
		var ex = Excavator(1000);
		Assert.Equal("Total Score: 1000 $", ex.totalSCore.text);
		AssertShown(ex, false, false);
		Select();
		Assert.Equal(31, Application.loadedLevel);
	}

	[Fact]
	public void ArrowsBrowseTwoExcavatorsAndTheSecondIsLockedBelow2500()
	{
		// 2499 is one below the 2500 price, so the second excavator stays locked and select keeps
		// scene 30. The next test's 2500 unlocks it, and select then loads 31.
		var ex = Excavator(2499);
		Browse(ex.right, ex.left);
		AssertShown(ex, true, true);
		Assert.Equal("Price: 2500 $", ex.prices.text);
		Select();
		Assert.Equal(30, Application.loadedLevel);
		Browse(ex.left, ex.right);
		AssertShown(ex, false, false);
	}

	[Fact]
	public void SecondExcavatorIsUnlockedFrom2500AndSelectLoadsTheNextScene()
	{
		var ex = Excavator(2500);
		Browse(ex.right, ex.left);
		AssertShown(ex, true, false);
		Select();
		Assert.Equal(31, Application.loadedLevel);
	}

	[Fact]
	public void HitCheckerIsTrueForTheButtonUnderTheMouse()
	{
		// Mybutton.mybutton is static, so it is cleared before the scene is built.
		Mybutton.mybutton = null;
		GameObject a = null, b = null;
		Play.Load(40, () =>
		{
			var cam = Scenes.MainCamera();
			cam.AddComponent<Mybutton>();
			a = Scenes.Box("a", 0, 0, cam.transform);
			b = Scenes.Box("b", 100, 0, cam.transform);
		});
		// A click at (0, 0) is over box a at the camera's centre and not over b, 100 units to the
		// right.
		Engine.Click(0, 0);
		Assert.True(Mybutton.HitChecker(a));
		Assert.False(Mybutton.HitChecker(b));
	}

	[Fact]
	public void HitCheckerIsFalseBehindAnotherHitOnAChildOrNoHitAndUsesTheGivenCamera()
	{
		GameObject front = null, back = null, parent = null, far = null;
		Camera other = null;
		Play.Load(40, () =>
		{
			var cam = Scenes.MainCamera();
			cam.AddComponent<Mybutton>();
			// front and back share the same x and y, and only the nearest hit counts, so back
			// gives false. far lies 1000 to the right and is met only from the other camera.
			front = Scenes.Box("front", 0, 0, cam.transform, 4);
			back = Scenes.Box("back", 0, 0, cam.transform, 8);
			parent = Scenes.Obj("parent", cam.transform);
			Scenes.Box("child", 200, 0, parent.transform);
			other = Scenes.Obj("other").AddComponent<Camera>();
			other.transform.position = new Vector3(1000, 0, -10);
			far = Scenes.Box("far", 1000, 0, null, -5);
		});
		Engine.Click(0, 0);
		Assert.True(Mybutton.HitChecker(front));
		Assert.False(Mybutton.HitChecker(back));
		Assert.False(Mybutton.HitChecker(far));
		// Given a camera, HitChecker casts from it. far is true from other, and front, under the
		// main camera only, is false.
		Assert.True(Mybutton.HitChecker(far, other));
		Assert.False(Mybutton.HitChecker(front, other));
		Engine.Click(200, 0);
		// A click on the child at 200 does not count for its parent: only the object struck is
		// true.
		Assert.False(Mybutton.HitChecker(parent));
		Engine.Click(500, 500);
		// At (500, 500) nothing lies under either camera, so both checks are false.
		Assert.False(Mybutton.HitChecker(front) || Mybutton.HitChecker(far, other));
	}
}
