/*
 * Drives the vehicle and trigger scripts by sending them the contact messages the host sends and
 * checking the objects, dialogs and static flags they change. Load builds a level whose main
 * camera carries GameDialogs, JoystickEvent, a disabled TimeController and CameraTargets with
 * three named targets. It then puts the script under test on a body with a Rigidbody, a radar and
 * four children, and fills its fields. The static cam keeps that camera for the helpers. Hit
 * creates a cube and delivers it as a trigger or controller hit, failing if any error is logged;
 * HandOver and SuccessAfter build on it for the robot-to-car swaps and timed success dialogs.
 */
using UnityEngine;
using Xunit;

public class VehicleTests
{
	/// <summary>
	/// Set by each Load and read by the helpers; it holds the camera of the most recently loaded
	/// scene.
	/// </summary>
	static GameObject cam;

	/// <summary>Scene level with dialogs, a main camera carrying the hand-over receivers, and the script on a filled body.</summary>
	static T Load<T>(int level) where T : MonoBehaviour, new()
	{
		T s = null;
		Play.Load(level, () =>
		{
			cam = Play.Dialogs().gameObject;
			cam.AddComponent<JoystickEvent>();
			cam.AddComponent<TimeController>().enabled = false;
			var ct = cam.AddComponent<CameraTargets>();
			ct.tar = Scenes.Obj("tar").transform;
			ct.tar2 = Scenes.Obj("tar2").transform;
			ct.tar3 = Scenes.Obj("tar3").transform;
			var g = Scenes.Obj("body");
			g.AddComponent<Rigidbody>();
			g.AddComponent<RadarSystem>();
			for (int i = 0; i < 4; i++) Scenes.Obj("part" + i, g.transform);
			s = g.AddComponent<T>();
			// Scripts with a public mainCam field get the camera; for others GetField returns null
			// and the call is skipped.
			typeof(T).GetField("mainCam")?.SetValue(s, cam);
			// Filled after mainCam is set, since Fill only fills fields that are still null.
			Play.Fill(s);
		});
		return s;
	}

	/// <summary>
	/// Reads a public GameObject field by name, so the helpers work on any script type that shares
	/// the field names.
	/// </summary>
	static GameObject F(object s, string field) { return (GameObject)s.GetType().GetField(field).GetValue(s); }

	static bool Shown(string dialog) { return F(cam.GetComponent<GameDialogs>(), dialog).activeSelf; }

	/// <summary>The host's contact with a new cube: a trigger, or a controller hit for the CharacterController scripts.</summary>
	static GameObject Hit(MonoBehaviour s, string cube, string tag = "Untagged")
	{
		var c = Scenes.Box(cube, 0, 0, null, 50, 1).GetComponent<Collider>();
		c.tag = tag;
		// robotLoading and CollisionDetection get OnControllerColliderHit with a hit made from the
		// collider; every other script gets OnTriggerEnter with the collider itself.
		bool hit = s is robotLoading || s is CollisionDetection;
		// An empty error log is required, so a script that logs an error on contact fails here.
		Assert.Equal("", Play.Errors(() => s.gameObject.SendMessage(hit ? "OnControllerColliderHit" : "OnTriggerEnter",
			hit ? new ControllerColliderHit(c) : (object)c)));
		return c.gameObject;
	}

	static void HandOver(MonoBehaviour s, string cube, string robot, string car, string tar)
	{
		GameObject r = F(s, robot), c = F(s, car);
		// The previous hand-over leaves the script's object inactive, so each call reactivates it.
		// The robot is hidden and isCar set first, so the asserts show the hand-over turning the
		// robot on and clearing isCar.
		s.gameObject.SetActive(true);
		r.SetActive(false);
		TimeController.isCar = true;
		Assert.False(Hit(s, cube).activeSelf);
		Assert.Same(r, cam.GetComponent<JoystickEvent>().roboot);
		Assert.Same(r, cam.GetComponent<GameDialogs>().robot);
		Assert.Same(c, cam.GetComponent<TimeController>().Car);
		Assert.Same(c.transform, F(s, "carCam").GetComponent<RCCCarCamera>().playerCar);
		Assert.True(r.activeSelf && !s.gameObject.activeSelf && !F(s, "carCam").activeSelf);
		Assert.False(TimeController.isCar);
		// The camera target name tells which hand-over ran: tar, tar2 or tar3.
		Assert.Equal(tar, cam.GetComponent<CameraTargets>().target.name);
	}

	static void SuccessAfter(float seconds)
	{
		// Runs to 0.1 s before the given time and expects no success yet, then 0.2 s more. For 1
		// second the checks fall at 0.9 and 1.1 seconds.
		Play.Frames(1, seconds - 0.1f);
		Assert.False(Shown("success"));
		Play.Frames(1, 0.2f);
		Assert.True(Shown("success"));
	}

	[Fact]
	public void RobotHitsDes1ToDes4HandOverThroughLevel7AndEndWithSuccess()
	{
		var r = Load<robotLoading>(7);
		HandOver(r, "des1Cube", "bluePoliceRobot", "policeRobotBike", "tar");
		Assert.True(r.des2.activeSelf && r.joyStic2.activeSelf && !r.joyStic1.activeSelf);
		HandOver(r, "des2Cube", "policeRobot", "whitePoliceCar", "tar2");
		Assert.True(r.des3.activeSelf && r.slope3.activeSelf && !r.des2.activeSelf);
		HandOver(r, "des3Cube", "bumbleBeeRobot", "yellowPoliceCar", "tar3");
		Assert.True(r.des4.activeSelf && r.joyStic4.activeSelf && !r.slope1.activeSelf);
		// Reactivated because the des3 hand-over left it inactive.
		r.gameObject.SetActive(true);
		Hit(r, "des4Cube");
		Assert.False(r.joyStic4.activeSelf || r.des4.activeSelf);
		SuccessAfter(1);
	}

	[Fact]
	public void Des2EndsLevel3AfterOneSecondAndOnlyHidesTheCubeInLevel5()
	{
		void Check<T>() where T : MonoBehaviour, new()
		{
			// In level 5 des2 only hides the cube: the script stays active, joyStic2 stays shown
			// and no robot is handed to JoystickEvent.
			var s = Load<T>(5);
			Assert.False(Hit(s, "des2Cube").activeSelf);
			Assert.True(s.gameObject.activeSelf && F(s, "joyStic2").activeSelf);
			Assert.Null(cam.GetComponent<JoystickEvent>().roboot);
			// In level 3 des2 hides joyStic2 and des2 and shows success after a second. Only
			// robotLoading also shows children 0 and 3 of the bike.
			s = Load<T>(3);
			Hit(s, "des2Cube");
			Assert.False(F(s, "joyStic2").activeSelf || F(s, "des2").activeSelf);
			SuccessAfter(1);
			var bike = F(s, "policeRobotBike").transform;
			Assert.Equal(s is robotLoading, bike.GetChild(0).gameObject.activeSelf && bike.GetChild(3).gameObject.activeSelf);
		}
		Check<robotLoading>();
		Check<CarLoading>();
	}

	[Fact]
	public void CarDes2AndDes3HandOverInLevel7AndDes3SwapsTheSlopesOnlyInTruckLevels()
	{
		var c = Load<CarLoading>(7);
		HandOver(c, "des2Cube", "policeRobot", "whitePoliceCar", "tar2");
		Assert.True(c.des3.activeSelf && c.joyStic3.activeSelf && c.policeRobotBike.GetComponent<Rigidbody>().isKinematic);
		HandOver(c, "des3Cube", "bumbleBeeRobot", "yellowPoliceCar", "tar3");
		Assert.True(c.des4.activeSelf && c.whitePoliceCar.GetComponent<Rigidbody>().isKinematic);
		void Slopes<T>(int level) where T : MonoBehaviour, new()
		{
			var s = Load<T>(level);
			// slope1 starts hidden, so it is on and slope2 off only where des3 swaps them: level
			// 8, not level 7.
			F(s, "slope1").SetActive(false);
			Hit(s, "des3Cube");
			Assert.Equal(level == 8, F(s, "slope1").activeSelf && !F(s, "slope2").activeSelf);
		}
		Slopes<CarLoading>(8);
		Slopes<CarLoading>(7);
		Slopes<robotLoading>(8);
		Slopes<robotLoading>(7);
	}

	[Fact]
	public void Des4CubeEndsLevel7WithTheSuccessDialogAfterOneSecond()
	{
		CarLoading loading = null;
		Play.Load(7, () =>
		{
			Play.Dialogs();
			// Here the script sits on an object named yellowPoliceCar rather than Load's body, and
			// its Rigidbody is added after Fill.
			loading = Play.Fill(Scenes.Obj("yellowPoliceCar").AddComponent<CarLoading>());
			loading.gameObject.AddComponent<Rigidbody>();
		});
		var des4Cube = Scenes.Box("des4Cube", 0, 0, null, 50);
		loading.gameObject.SendMessage("OnTriggerEnter", des4Cube.GetComponent<Collider>());
		var success = Play.MainCamera.GetComponent<GameDialogs>().success;

		// Three 0.3-second frames reach 0.9 seconds without success; the next 0.1-second frame
		// reaches 1 second and shows it.
		Play.Frames(3, 0.3f);
		Assert.False(success.activeSelf);
		Play.Frames(1);
		Assert.True(success.activeSelf);
	}

	[Fact]
	public void HeightCubesToggleEachOtherAndTheChaseCameraHeight()
	{
		var c = Load<CarLoading>(3);
		var rcc = c.carCam.GetComponent<RCCCarCamera>();
		// Both cubes start hidden. heightCube sets camera height 1 and shows heightcube2;
		// heightCube2 sets 2 and shows heightcube1; each hides the cube that was hit.
		c.heightcube1.SetActive(false);
		c.heightcube2.SetActive(false);
		Assert.False(Hit(c, "h1", "heightCube").activeSelf);
		Assert.Equal(1f, rcc.height);
		Assert.True(c.heightcube2.activeSelf);
		Assert.False(Hit(c, "h2", "heightCube2").activeSelf);
		Assert.Equal(2f, rcc.height);
		Assert.True(c.heightcube1.activeSelf);
	}

	[Fact]
	public void TruckDropOffFreesFourRobotsInScene8AndTwoInScene4()
	{
		foreach (int level in new[] { 8, 4 })
		{
			var t = Load<Level2>(level);
			// Scene 8 frees all four robots and scene 4 only blue and white. In both, the bumble
			// bee robot goes to JoystickEvent and takes the radar, the truck's radar goes off and
			// the camera follows yellowPoliceCar.
			foreach (var r in new[] { t.bumbleBeeRobot, t.policeRobot, t.blueRobot, t.whiteRobot }) r.SetActive(false);
			Assert.False(Hit(t, "truckDesCube").activeSelf);
			Assert.Equal(level == 8, t.bumbleBeeRobot.activeSelf && t.policeRobot.activeSelf);
			Assert.True(t.blueRobot.activeSelf && t.whiteRobot.activeSelf && t.GetComponent<Rigidbody>().isKinematic);
			Assert.Same(t.bumbleBeeRobot, cam.GetComponent<JoystickEvent>().roboot);
			Assert.Same(t.yellowPoliceCar.transform, t.carCam.GetComponent<RCCCarCamera>().playerCar);
			Assert.True(t.bumbleBeeRobot.GetComponent<RadarSystem>().enabled && !t.GetComponent<RadarSystem>().enabled);
		}
	}

	[Fact]
	public void PlaneDropOffFreezesThePlaneAndShowsSuccessAfterTwoSeconds()
	{
		var p = Load<PlaneController>(5);
		// The propeller radar is created after loading, for the drop-off to find.
		Scenes.Obj("AircraftPropeller").AddComponent<RadarSystem>();
		Hit(p, "truckDesCube");
		Assert.True(p.GetComponent<Rigidbody>().isKinematic && !p.des.activeSelf);
		SuccessAfter(2);
	}

	[Fact]
	public void ParkingCubeHoldsTheCarForThreeSeconds()
	{
		var s = Load<stopCar>(3);
		var body = s.GetComponent<Rigidbody>();
		// An unrelated cube leaves the body free. parkingcube makes it kinematic; it is still held
		// at 2.9 seconds and released by 3.1.
		Hit(s, "other");
		Assert.False(body.isKinematic);
		Assert.False(Hit(s, "parkingcube").activeSelf);
		Play.Frames(1, 2.9f);
		Assert.True(body.isKinematic);
		Play.Frames(1, 0.2f);
		Assert.False(body.isKinematic);
	}

	[Fact]
	public void ParkingBelowWithin20SnapsOntoParkingRefOnce()
	{
		var d = Load<Detection>(3);
		d.transform.position = new Vector3(1, 5, 2);
		d.parkingRef.transform.position = new Vector3(4, 0, 6);
		d.parkingRef.transform.rotation = Quaternion.Euler(0, 90, 0);
		d.parking.SetActive(false);
		// At first the lot gives no snap. Moved to (1, -10, 2), 15 units under the car at y 5, it
		// is within 20: the car takes parkingRef's x and z, keeps y 5, and takes its rotation.
		var lot = Scenes.Box("Parking", 1, -16, null, 2, 1);
		Play.Frames(1);
		Assert.Equal(new Vector3(1, 5, 2), d.transform.position);
		lot.transform.position = new Vector3(1, -10, 2);
		Play.Frames(1);
		Assert.Equal(new Vector3(4, 5, 6), d.transform.position);
		Assert.Equal(d.parkingRef.transform.rotation, d.transform.rotation);
		Assert.True(d.parking.activeSelf && d.GetComponent<Rigidbody>().isKinematic);
		// With the lot under the car again and parkingRef moved, the car stays put, so the snap
		// happens once.
		lot.transform.position = new Vector3(4, -10, 6);
		d.parkingRef.transform.position = new Vector3(9, 0, 9);
		Play.Frames(1);
		Assert.Equal(new Vector3(4, 5, 6), d.transform.position);
	}

	[Fact]
	public void CrashUnderTheFighterFreezesItExplodesAndFailsAfterOneSecond()
	{
		var f = Load<bottomRaycast>(3).fighter;
		// The effect must pick up the fighter's velocity (3, 0, 0). Children 2 and 3 are hidden
		// and 1 shown, and failed follows after 1 second with time stopped.
		f.GetComponent<Rigidbody>().velocity = new Vector3(3, 0, 0);
		Scenes.Box("rock", 0, -1, null, 0, 1).tag = "crash";
		Play.Frames(1);
		Assert.True(f.GetComponent<Rigidbody>().isKinematic);
		Assert.Equal(new Vector3(3, 0, 0), GameObject.Find("Effect(Clone)").GetComponent<Rigidbody>().velocity);
		Assert.False(f.transform.GetChild(2).gameObject.activeSelf || f.transform.GetChild(3).gameObject.activeSelf);
		Assert.True(f.transform.GetChild(1).gameObject.activeSelf);
		Play.Frames(1, 0.9f);
		Assert.False(Shown("failed"));
		Play.Frames(1, 0.2f);
		Assert.True(Shown("failed"));
		Assert.Equal(0f, Time.timeScale);
	}

	static void Reach<T>(Vector3 way, float length, bool fails) where T : MonoBehaviour, new()
	{
		// The rock sits 0.6 beyond and 0.4 within the ray length; for the bottom ray of 1.5 that
		// is 2.1 and 1.1 units along the direction.
		foreach (float at in new[] { length + 0.6f, length - 0.4f })
		{
			var f = F(Load<T>(3), "fighter");
			var rock = Scenes.Box("rock", 0, 0, null, 0, 1);
			rock.transform.position = way * at;
			// An untagged rock in reach does nothing. Only after it is tagged crash do 12 frames
			// decide.
			Play.Frames(1);
			Assert.False(f.GetComponent<Rigidbody>().isKinematic);
			rock.tag = "crash";
			Play.Frames(12);
			Assert.Equal(at < length, f.GetComponent<Rigidbody>().isKinematic);
			Assert.Equal(at < length && fails, Shown("failed"));
			if (at > length) continue;
			// The first effect is renamed, so a second spawn in the next three frames would show
			// up under the clone name.
			GameObject.Find("Effect(Clone)").name = "first";
			Play.Frames(3);
			Assert.Null(GameObject.Find("Effect(Clone)"));
		}
	}

	[Fact]
	public void EachCrashRayReachesItsLengthExplodesOnceAndAllButFrontFail()
	{
		Reach<bottomRaycast>(Vector3.down, 1.5f, true);
		// The front ray freezes the fighter but never shows failed.
		Reach<frontRaycast>(Vector3.forward, 20, false);
		Reach<leftRaycast>(Vector3.left, 15, true);
		Reach<rightRaycast>(Vector3.right, 15, true);
		Reach<topRaycas>(Vector3.up, 8, true);
	}

	[Fact]
	public void DestinationPays100OnceAndShowsSuccess()
	{
		var c = Load<CollisionDetection>(3);
		Assert.False(c.playerCube.activeSelf);
		// Two contacts with destination add 100 once: 50 becomes 150, shown in tmCash, with
		// success shown, controls hidden and time stopped.
		PlayerPrefs.SetInt("myCash", 50);
		Hit(c, "destination");
		Hit(c, "destination");
		Assert.Equal(150, PlayerPrefs.GetInt("myCash"));
		Assert.Equal("150", c.tmCash.text);
		Assert.True(Shown("success") && !c.controls.activeSelf);
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void FailTaggedContactShowsFailed()
	{
		var c = Load<CollisionDetection>(3);
		// A contact tagged fail shows failed instead of success and stops time.
		Hit(c, "wall", "fail");
		Assert.True(Shown("failed") && !Shown("success") && !c.controls.activeSelf);
		Assert.Equal(0f, Time.timeScale);
	}
}
