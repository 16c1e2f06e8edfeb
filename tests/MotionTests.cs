/*
 * Checks scripts that change objects over time: the excavator's joystick pour cycle, a pointer
 * that turns to a destination, simple movers and spinners, bike tyres tied to a UI flag, a sound
 * and a path gizmo. Frames run with a given time step, mostly 0.25 or 0.5 s, and positions, angles
 * and active flags are compared with values worked from those steps.
 */
using UnityEngine;
using Xunit;

public class MotionTests
{
	/// <summary>The excavator in scene 3, its "Take 001" clip 1 s long, a joystick under the camera.</summary>
	static excavatormovement Excavator()
	{
		excavatormovement ex = null;
		// The clip lasts 1 s, which the frame counts below are set against. The four markers start
		// hidden so the test can see them turned on.
		Play.Load(3, () =>
		{
			var cam = Scenes.MainCamera();
			var g = Scenes.Obj("excavator");
			g.AddComponent<Animation>().AddClip(new AnimationClip { length = 1 }, "Take 001");
			ex = g.AddComponent<excavatormovement>();
			ex.joystick = Scenes.Box("joystick", 0, 0, cam.transform);
			ex.joystick.AddComponent<SpriteRenderer>();
			(ex.joyForward, ex.joyReverse) = (new Sprite(), new Sprite());
			Play.Fill(ex);
			foreach (var off in new[] { ex.dumperArrow, ex.fillAgainTextMesh, ex.sandindumper, ex.excavatorinsand }) off.SetActive(false);
		});
		return ex;
	}

	static Sprite Stick(excavatormovement ex) => ex.joystick.GetComponent<SpriteRenderer>().sprite;

	[Fact]
	public void JoystickTapSwingsAndPoursAndTheArrowShowsAfterTheOnePourScene3Needs()
	{
		var ex = Excavator();
		// After two taps the bucket sand shows and the stick shows joyReverse. Three 0.25 s
		// frames, 0.75 s, leave the arrow hidden. A fourth, reaching the 1 s clip length, shows
		// the arrow and hides the joystick.
		Play.Click(ex.joystick);
		Play.Click(ex.joystick);
		Assert.True(ex.excavatorinsand.activeSelf);
		Assert.Same(ex.joyReverse, Stick(ex));
		Play.Frames(3, 0.25f);
		Assert.False(ex.dumperArrow.activeSelf);
		Play.Frames(1, 0.25f);
		Assert.True(ex.dumperArrow.activeSelf && !ex.joystick.activeSelf);
		Play.Frames(140);
		Assert.True(ex.sandindumper.activeSelf && !ex.excavatorinsand.activeSelf);
	}

	[Fact]
	public void ShortOfTheNeededPoursTheJoystickReArmsWithTheFillAgainTextAndTheSandRises()
	{
		var ex = Excavator();
		// With three picks needed, one pour brings back the fill-again text and joyForward, and
		// the sand scale stays 1. A second pour raises it to 1.5.
		ex.howManyTimesPick = 3;
		Play.Click(ex.joystick);
		Play.Frames(150);
		Assert.True(ex.fillAgainTextMesh.activeSelf && !ex.dumperArrow.activeSelf);
		Assert.Same(ex.joyForward, Stick(ex));
		Assert.Equal(1f, ex.sandindumper.transform.localScale.y);

		Play.Click(ex.joystick);
		Assert.False(ex.fillAgainTextMesh.activeSelf);
		Play.Frames(150);
		Assert.True(ex.fillAgainTextMesh.activeSelf && !ex.dumperArrow.activeSelf);
		Assert.Equal(1.5f, ex.sandindumper.transform.localScale.y);
	}

	/// <summary>Where the object's forward points, on the x and z axes.</summary>
	static (int, int) Facing(Component c)
	{
		// Rounding turns a unit forward along one axis into a pair, such as (1, 0) for +x or (0,
		// -1) for -z.
		var f = c.transform.TransformDirection(Vector3.forward);
		return ((int)System.Math.Round(f.x), (int)System.Math.Round(f.z));
	}

	/// <summary>A pointer at the origin with destination1 to 4 at +x, +z, -x, -z, in the scene.</summary>
	static TargetPod Pod(int scene)
	{
		TargetPod pod = null;
		Play.Load(scene, () =>
		{
			pod = Play.Fill(Scenes.Obj("pod").AddComponent<TargetPod>());
			int i = 0;
			foreach (var d in new[] { pod.destination1, pod.destination2, pod.destination3, pod.destination4 })
				d.transform.position = Quaternion.Euler(0, 90 - 90 * i++, 0) * Vector3.forward * 10;
		});
		return pod;
	}

	[Fact]
	public void PointerFacesTheDestinationOfTheConversionCounter()
	{
		// Counter 1 faces destination1 at +x. After one frame, counter 2 faces destination2 at +z.
		TimeController.conversionCounter = 1;
		var pod = Pod(7);
		Assert.Equal((1, 0), Facing(pod));
		TimeController.conversionCounter = 2;
		Play.Frames(1);
		Assert.Equal((0, 1), Facing(pod));
	}

	[Fact]
	public void PointerFacesDestination3InScenes4_9_14AndDestination4In6_11_16AtTruckPause2()
	{
		// Scenes 4, 9 and 14 face destination3 at -x. In 6, 11 and 16 a truckPauseCounter of 1
		// keeps destination1, and 2 turns to destination4 at -z.
		TimeController.conversionCounter = 1;
		foreach (int scene in new[] { 4, 9, 14 }) Assert.Equal((-1, 0), Facing(Pod(scene)));
		foreach (int scene in new[] { 6, 11, 16 })
			foreach (int pause in new[] { 1, 2 })
			{
				CarLoading.truckPauseCounter = pause;
				Assert.Equal(pause == 2 ? (0, -1) : (1, 0), Facing(Pod(scene)));
			}
	}

	static T Add<T>(string name) where T : MonoBehaviour, new() => Scenes.Obj(name).AddComponent<T>();

	[Fact]
	public void MoversRiseApproachAndFollowTheirTargets()
	{
		Play.Load(1);
		var rise = Add<DelItSelf>("rise");
		var chaser = Add<enem>("chaser");
		chaser.Target = Scenes.Obj("goal").transform;
		chaser.Target.position = new Vector3(1.5f, 0, 0);
		var follower = Add<targetflow>("follower");
		follower.target = chaser.transform;
		follower.transform.position = new Vector3(0, 3, 9);

		// After four 0.25 s frames the riser stands 0.4 up. The chaser is at x 1 on its way to
		// 1.5, so it moves 1 unit a second, and the next second brings it to the target without
		// passing it. The follower takes the chaser's x and z and keeps its own y of 3.
		Play.Frames(4, 0.25f);
		Assert.Equal(0.4f, rise.transform.localPosition.y, 4);
		Assert.Equal(new Vector3(1, 0, 0), chaser.transform.position);
		Assert.Equal(new Vector3(1, 3, 0), follower.transform.position);
		Play.Frames(4, 0.25f);
		Assert.Equal(new Vector3(1.5f, 0, 0), chaser.transform.position);
	}

	[Fact]
	public void SpinnersTurnByFrameOrBySecond()
	{
		Play.Load(1);
		var cube = Add<cuberotatecamera>("cube");
		var digger = Add<rotationexcavator>("digger");
		var tyre = Add<tyrerotate>("tyre");
		// After three 0.5 s frames, 1.5 s in all, the cube is at 2.4 degrees, the digger at 27 and
		// the tyre at 30 about x.
		Play.Frames(3, 0.5f);
		Assert.Equal(2.4f, cube.transform.rotation.eulerAngles.y, 3);
		Assert.Equal(27f, digger.transform.rotation.eulerAngles.y, 3);
		Assert.Equal(30f, tyre.transform.rotation.eulerAngles.x, 3);
	}

	[Fact]
	public void BikeTyresSpinOnlyWhileTheUIRotateFlagIsOn()
	{
		Play.Load(1);
		var bike = Play.Fill(Add<rotateBikeTyres>("bike"));
		var tyres = new[] { bike.fTyre1, bike.fTyre2, bike.bTyre };
		// The tyre scripts start off, so only the flag decides their state. A single frame is
		// enough for the bike to switch all three.
		foreach (var t in tyres) t.AddComponent<tyrerotate>().enabled = false;
		foreach (bool on in new[] { true, false })
		{
			RCCUIController.rotate = on;
			Play.Frames(1);
			foreach (var t in tyres) Assert.Equal(on, t.GetComponent<tyrerotate>().enabled);
		}
	}

	[Fact]
	public void SoundPlaysItsClip()
	{
		Play.Load(1);
		var audio = Add<s>("siren").gameObject.AddComponent<AudioSource>();
		audio.clip = new AudioClip();
		Play.Frames(1);
		Assert.True(audio.isPlaying);
	}

	[Fact]
	public void PathGizmoJoinsTheActiveChildrenInOrder()
	{
		Play.Load(1);
		var path = Add<PathShow>("path");
		// p2 is made inactive, so the lines join p0 to p1 and then p1 to p3, at positions (i, 0, i
		// squared). Carriage returns are removed before the compare.
		for (int i = 0; i < 4; i++) Scenes.Obj("p" + i, path.transform, i != 2).transform.position = new Vector3(i, 0, i * i);
		string log = Play.Log(() => path.gameObject.SendMessage("OnDrawGizmos"));
		Assert.Equal("Gizmos.DrawLine (0, 0, 0) (1, 0, 1)\nGizmos.DrawLine (1, 0, 1) (3, 0, 9)\n", log.Replace("\r", ""));
	}
}
