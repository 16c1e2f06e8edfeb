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
}
