/*
 * Drives level 1 from its start board and checks two paths: the pause button stops time and opens
 * the pause dialog, and the des1Cube trigger hands control from car1 to robot2.
 */
using UnityEngine;
using Xunit;

public class LevelTests
{
	/// <summary>Level 1 after its start board is clicked: the timer runs and the pause button works.</summary>
	static GameObject StartLevel1()
	{
		Play.Load(3);
		Play.Click(GameObject.Find("startboard"));
		Play.Frames(2);
		return Play.MainCamera;
	}

	[Fact]
	public void PauseButtonOpensThePauseDialogAndStopsTime()
	{
		var cam = StartLevel1();
		Play.Click(GameObject.Find("controllers/pause"));

		Assert.True(cam.GetComponent<GameDialogs>().paused.activeSelf);
		Assert.True(TimeController.isGamePaused);
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void Des1CubeHandsOverToTheSecondRobotAndTheCameraFollowsIt()
	{
		var cam = StartLevel1();
		// carConvertion is sent before the trigger. The test then needs the trigger to log no
		// errors, car1 to be gone after one frame, and the camera to sit at robot2 plus (0, 5,
		// -10).
		cam.SendMessage("carConvertion");
		string errors = Play.Errors(() =>
			GameObject.Find("car1").SendMessage("OnTriggerEnter", GameObject.Find("des1Cube").GetComponent<Collider>()));
		Play.Frames(1);

		var robot2 = GameObject.Find("robot2");
		Assert.Equal("", errors);
		Assert.Same(robot2, cam.GetComponent<JoystickEvent>().roboot);
		Assert.Equal(robot2.transform.position + new Vector3(0, 5, -10), cam.transform.position);
		Assert.True(cam.GetComponent<Camera>().enabled);
		Assert.Null(GameObject.Find("car1"));
	}
}
