// The host's part: builds the objects of the game's scenes, as the engine would load them from the
// scene files (which are not part of this project). Buttons are boxes under the camera that a
// click's ray meets; their x and y are the screen point.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code and wires the game's scripts to them through their public
/// fields. Register maps build indexes to these builders, and the engine runs the chosen builder
/// when a pending load completes at the end of a frame. Every scene has a tagged main camera at z
/// -10, and the buttons and HUD are its children. Click turns an object's position into the screen
/// point the engine's click uses.
/// </summary>
public static class Scenes
{
	/// <summary>Registers the scenes in build order: 0 main menu, 1 empty, 2 level selection, 3 level 1.</summary>
	public static void Register()
	{
		Engine.AddScene(0, "mainmenu", MainMenu);
		// With an empty build, loading index 1 leaves a scene with no objects at all.
		Engine.AddScene(1, "empty", () => { });
		Engine.AddScene(2, "LevelSelection", LevelSelection);
		Engine.AddScene(3, "level1", Level1);
	}

	public static GameObject Obj(string name, Transform parent = null, bool active = true)
	{
		var g = new GameObject(name);
		// A null parent makes the object a root, where local and world position are the same.
		g.transform.SetParent(parent);
		// Objects made inactive get no Awake from later AddComponent calls; their scripts wake
		// when SetActive(true) walks the subtree.
		g.SetActive(active);
		return g;
	}

	/// <summary>A clickable box at screen point x, y under the camera (or at world x, y, z elsewhere).</summary>
	public static GameObject Box(string name, float x, float y, Transform parent, float z = 5, float size = 40)
	{
		var g = Obj(name, parent);
		g.AddComponent<BoxCollider>();
		// Under the camera at (0, 0, -10) with no rotation and scale 1, the default z of 5 puts
		// the box at world (x, y, -5).
		g.transform.localPosition = new Vector3(x, y, z);
		g.transform.localScale = new Vector3(size, size, 1);
		return g;
	}

	public static GameObject Image(string name, Transform parent)
	{
		var g = Obj(name, parent);
		g.AddComponent<Image>().enabled = false;
		return g;
	}

	public static TextMesh Text(string name, Transform parent, bool active = true)
	{
		return Obj(name, parent, active).AddComponent<TextMesh>();
	}

	public static GameObject MainCamera()
	{
		var cam = Obj("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.transform.position = new Vector3(0, 0, -10);
		return cam;
	}

	/// <summary>Clicks the screen point over the object, as seen by the camera.</summary>
	public static void Click(Camera cam, GameObject target)
	{
		// Projects the offset from the camera onto its right and up axes. For play at local (0,
		// 100, 5), d is (0, 100, 5), right is (1, 0, 0) and up is (0, 1, 0), so the click lands at
		// (0, 100).
		Vector3 d = target.transform.position - cam.transform.position;
		Vector3 right = cam.transform.rotation * Vector3.right, up = cam.transform.rotation * Vector3.up;
		Engine.Click(d.x * right.x + d.y * right.y + d.z * right.z, d.x * up.x + d.y * up.y + d.z * up.z);
	}

	static void MainMenu()
	{
		var cam = MainCamera();
		var menu = cam.AddComponent<mainmenu>();
		menu.play = Box("play", 0, 100, cam.transform);
		menu.moreapps = Box("moreapps", 0, 0, cam.transform);
		menu.fb = Box("feedback", 0, -100, cam.transform);
		menu.exit = Box("exit", -300, 200, cam.transform);
		menu.dialogexit = Obj("dialogexit", cam.transform);
		menu.yes = Box("yes", -100, 0, menu.dialogexit.transform, 4);
		menu.no = Box("no", 100, 0, menu.dialogexit.transform, 4);
		// The dialog is switched off after its buttons are built, so GameObject.Find does not see
		// yes or no until it is shown.
		menu.dialogexit.SetActive(false);
	}

	static void LevelSelection()
	{
		var cam = MainCamera();
		var selection = cam.AddComponent<LevelSelection>();
		selection.levels = new GameObject[15];
		for (int i = 0; i < 15; i++)
		{
			// Rows of five, 100 apart: level1 sits at (-200, 100), and i = 7 gives level8 at (0,
			// 0).
			var button = Box("level" + (i + 1), -200 + 100 * (i % 5), 100 - 100 * (i / 5), cam.transform);
			button.GetComponent<BoxCollider>().enabled = false;
			button.AddComponent<SpriteRenderer>();
			selection.levels[i] = button;
		}
		selection.backBtn = Box("back", -300, 200, cam.transform);
		selection.loading = Obj("loading", cam.transform, false);
	}

	/// <summary>
	/// Level 1: the player starts as the first robot, takes the car to des1Cube, then as the second
	/// robot takes the bike to des2Cube.
	/// </summary>
	static void Level1()
	{
		var camObj = MainCamera();
		Transform hud = camObj.transform;
		var time = camObj.AddComponent<TimeController>();
		// The timer starts off; Program reads this enabled flag after the startboard click.
		time.enabled = false;
		var dialogs = camObj.AddComponent<GameDialogs>();
		camObj.AddComponent<JoystickEvent>();
		var start = camObj.AddComponent<LevelStart>();
		// TimeController and LevelStart share the one Camera component on the main camera.
		time.cam = start.cam = camObj.GetComponent<Camera>();

		var controllers = Obj("controllers", hud);
		time.buttonPaused = Box("pause", 300, 200, controllers.transform);
		time.buttonPaused.tag = "pause";
		time.buttonPaused.GetComponent<BoxCollider>().enabled = false;
		time.settings = Box("settings", 300, 150, hud);
		time.camera = Box("camerabutton", 300, 100, hud);
		time.cartilt = Box("cartilt", -300, -100, hud);
		time.carsteer = Box("carsteer", -300, -150, hud);
		time.carbutton = Box("carbutton", -300, -200, hud);
		time.cartilt.SetActive(false);
		time.carsteer.SetActive(false);
		time.carbutton.SetActive(false);
		time.timeTM = Text("time", hud, false);
		time.cash = Text("reward", hud, false);
		// LevelStart gets the same text objects that TimeController holds as TextMesh components.
		start.timegame = time.timeTM.gameObject;
		start.cash = time.cash.gameObject;

		// The chained assignment gives GameDialogs, TimeController and the local one shared
		// object.
		var carControls = dialogs.carControls = time.carcontrol = Obj("carcontrols", hud);
		time.gas = Image("gas", carControls.transform);
		time.brake = Image("brake", carControls.transform);
		time.handbrake = Image("handbrake", carControls.transform);
		time.right = Image("right", carControls.transform);
		time.left = Image("left", carControls.transform);
		time.kkmh = Obj("kmh", carControls.transform, false);
		time.rpm = Obj("rpm", carControls.transform, false);
		var joyStick1 = Obj("joystick1", hud, false);
		var joyStick2 = Obj("joystick2", hud, false);
		// joyStick1 fills three fields, while joyStick2 reaches only the CarLoading scripts.
		time.joyStick = dialogs.joyStick = dialogs.joystickcontrols = joyStick1;
		time.carBtn = dialogs.carConverButton = Obj("carbtn", hud, false);
		time.robootBtn = dialogs.robootConvertButton = Obj("robootbtn", hud, false);

		dialogs.success = Obj("success", hud, false);
		dialogs.failed = Obj("failed", hud, false);
		dialogs.timesup = Obj("timesup", hud, false);
		dialogs.gameover = Obj("gameover", hud, false);
		dialogs.paused = Obj("paused", hud, false);
		dialogs.allBG = Obj("allBG", hud, false);
		dialogs.tmcash = Text("cash", hud);
		dialogs.loading = Obj("loading", hud, false);
		start.MD = Obj("missiondialog", hud, false);
		// Its parent starts inactive, so Find, and therefore Program's click on startboard, reach
		// it only once missiondialog is switched on.
		start.LSB = Box("startboard", 0, 0, start.MD.transform, 5, 200);
		start.Loading = Obj("loadingpanel", hud, false);

		var carCam = time.carCam = Obj("carcamera", null, false);
		carCam.AddComponent<Camera>();
		carCam.AddComponent<RCCCarCamera>();
		// All four sit at y -500 along z, and only robot1 starts active.
		var robot1 = Vehicle("robot1", 0, false, true);
		var car = Vehicle("car1", 20, true, false);
		var robot2 = Vehicle("robot2", 100, false, false);
		var bike = Vehicle("bike", 120, true, false);
		foreach (var part in new[] { "model", "wheel1", "wheel2", "rider" }) Obj(part, bike.transform);
		time.Roboot = start.robot = dialogs.robot = robot1;
		time.Car = dialogs.car = car;
		var targets = camObj.AddComponent<CameraTargets>();
		// After SetTar, the camera sits at robot2's (0, -500, 100) plus the offset, which gives
		// (0, -495, 90), and looks at it.
		targets.tar = robot2.transform;
		targets.offset = new Vector3(0, 5, -10);

		var des1 = Obj("des1");
		// des1 is at the origin, so the cube is at world (0, -500, 80), between the car at z 20
		// and robot2 at z 100. des2Cube at z 180 stays hidden with des2.
		Box("des1Cube", 0, -500, des1.transform, 80);
		var des2 = Obj("des2", null, false);
		Box("des2Cube", 0, -500, des2.transform, 180);
		var slope1 = Obj("slope1");
		var slope2 = Obj("slope2", null, false);

		foreach (var vehicle in new[] { car, bike })
		{
			// The car and the bike are inactive here, so CarLoading's Awake waits until each
			// vehicle is activated.
			var loading = vehicle.AddComponent<CarLoading>();
			loading.mainCam = camObj;
			loading.carCam = carCam;
			loading.gas = time.gas;
			loading.brake = time.brake;
			loading.handbrake = time.handbrake;
			loading.right = time.right;
			loading.left = time.left;
			loading.rpm = time.rpm;
			loading.carbtn = time.carBtn;
			loading.robootbtn = time.robootBtn;
			loading.joyStic1 = joyStick1;
			loading.joyStic2 = joyStick2;
			loading.slope1 = slope1;
			loading.slope2 = slope2;
			loading.des1 = des1;
			loading.des2 = des2;
			loading.robot = robot1;
			loading.blackPoliceCar = car;
			loading.bluePoliceRobot = robot2;
			loading.policeRobotBike = bike;
		}
	}

	/// <summary>A robot or vehicle on the road at z, with its radar off.</summary>
	static GameObject Vehicle(string name, float z, bool body, bool active)
	{
		var g = Obj(name);
		// The position is set while the object is still active and a root; only vehicles with a
		// body get a Rigidbody.
		g.transform.position = new Vector3(0, -500, z);
		g.AddComponent<RadarSystem>().enabled = false;
		if (body) g.AddComponent<Rigidbody>();
		g.SetActive(active);
		return g;
	}
}
