using UnityEngine;
using Xunit;

public class MendTests
{
	[Fact]
	public void Des4CubeEndsLevel7WithTheSuccessDialogAfterOneSecond()
	{
		CarLoading loading = null;
		Play.Load(7, () =>
		{
			Play.Dialogs();
			loading = Play.Fill(Scenes.Obj("yellowPoliceCar").AddComponent<CarLoading>());
			loading.gameObject.AddComponent<Rigidbody>();
		});
		var des4Cube = Scenes.Box("des4Cube", 0, 0, null, 50);
		loading.gameObject.SendMessage("OnTriggerEnter", des4Cube.GetComponent<Collider>());
		var success = Play.MainCamera.GetComponent<GameDialogs>().success;

		Play.Frames(3, 0.3f);
		Assert.False(success.activeSelf);
		Play.Frames(1);
		Assert.True(success.activeSelf);
	}

	[Fact]
	public void ExitClickOpensTheExitDialogAndNoClosesIt()
	{
		Play.Load(0);
		var menu = Play.MainCamera.GetComponent<mainmenu>();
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
		Play.Load(0);
		Play.MainCamera.AddComponent<MainButtons>().Btn_Play();
		Play.Frames(1);

		Assert.Equal(2, Application.loadedLevel);
	}
}
