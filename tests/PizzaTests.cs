/*
 * Checks the pizza level scripts: the size checklist and starting cash, the player's car at
 * parking spots and the cash counter, obstacles and traffic, the walking character and the pizza
 * boy. Helpers build each scene in the Play.Load callback and return the script under test.
 * Contacts are sent by hand: Hit sends OnCollisionEnter with a Collision, and Enter sends
 * OnTriggerEnter with the collider. Several scripts keep counts and flags in statics, so tests set
 * those before loading.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PizzaTests
{
	/// <summary>A box the car meets, with a traffic script and animation.</summary>
	static Collider Thing(string name, string tag = "Untagged")
	{
		var g = Scenes.Box(name, 0, 0, null, 50);
		g.tag = tag;
		g.AddComponent<CharterScript>();
		g.AddComponent<Animation>();
		return g.GetComponent<Collider>();
	}

	static void Hit(Component c, Collider x) => c.gameObject.SendMessage("OnCollisionEnter", new Collision(x));
	static void Enter(Component c, Collider x) => c.gameObject.SendMessage("OnTriggerEnter", x);
	static GameDialogs D => Play.MainCamera.GetComponent<GameDialogs>();

	/// <summary>The pizza checklist on the main camera, with a box for each tag.</summary>
	static checklistSelect Checklist()
	{
		checklistSelect list = null;
		Play.Load(1, () =>
		{
			var cam = Play.Dialogs().transform;
			list = Play.Fill(cam.gameObject.AddComponent<checklistSelect>());
			// The list sits on the camera, so childCount grows with each box and sets the boxes 50
			// apart along x.
			foreach (var tag in new[] { "pizza1", "pizza2", "pizza3", "gotocashcounter", "Untagged" })
				Scenes.Box(tag, list.transform.childCount * 50 - 200, -150, cam).tag = tag;
			// The sedan starts hidden and kinematic, so the cash counter click can be seen to show
			// it and later release it.
			list.carsedan.SetActive(false);
			list.carsedan.GetComponent<Rigidbody>().isKinematic = true;
		});
		return list;
	}

	[Fact]
	public void ClicksCountTheSizesAndTheCashCounterBringsTheSedan()
	{
		var list = Checklist();
		// The clicks count two small, one medium and one large pizza. The Untagged click adds
		// nothing.
		foreach (var tag in new[] { "pizza1", "pizza1", "pizza2", "pizza3", "Untagged" }) Play.Click(GameObject.Find(tag));
		Assert.Equal((2, 1, 1), (checklistSelect.countsmallpiza, checklistSelect.countMediumpiza, checklistSelect.countlargepiza));

		Play.Click(GameObject.Find("gotocashcounter"));
		var body = list.carsedan.GetComponent<Rigidbody>();
		Assert.True(list.carsedan.activeSelf && list.cameracar.activeSelf && list.canvas.activeSelf);
		// The sedan is still kinematic at 0.85 s and released by 1.05 s.
		Play.Frames(1, 0.85f);
		Assert.True(body.isKinematic);
		Play.Frames(1, 0.2f);
		Assert.False(body.isKinematic);
	}

	[Fact]
	public void StartingCashIsWrittenOnlyWhenNoneIsSavedAndCountsAndExpenseResetEachLoad()
	{
		// cashcheck is a private static that is reset by reflection. myCash is removed from the
		// PlayerPrefs int store, so no cash is saved.
		var newRun = typeof(checklistSelect).GetField("cashcheck", BindingFlags.NonPublic | BindingFlags.Static);
		newRun.SetValue(null, false);
		((System.Collections.IDictionary)typeof(PlayerPrefs).GetField("ints", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Remove("myCash");
		PlayerPrefs.SetInt("expns", 3);
		checklistSelect.countlargepiza = 4;
		var list = Checklist();
		// With no cash saved, the load writes 500 cash and a 100 bonus, shows 500, and resets the
		// expense and the large count to 0.
		Assert.Equal((500, 100, 0, "500", 0), (PlayerPrefs.GetInt("myCash"), PlayerPrefs.GetInt("levelbonus"), PlayerPrefs.GetInt("expns"), list.cbalance.text, checklistSelect.countlargepiza));

		PlayerPrefs.SetInt("myCash", 42);
		PlayerPrefs.SetInt("expns", 3);
		// Another load keeps a saved 42 and still resets the expense. With cashcheck cleared
		// again, 42 is kept and shown.
		Checklist();
		Assert.Equal((42, 0), (PlayerPrefs.GetInt("myCash"), PlayerPrefs.GetInt("expns")));
		newRun.SetValue(null, false);
		list = Checklist();
		Assert.Equal((42, "42"), (PlayerPrefs.GetInt("myCash"), list.cbalance.text));
	}

	/// <summary>The player's car with three lives, dialogs and a pause button.</summary>
	static heicalcollision Car()
	{
		heicalcollision h = null;
		// levelCompl is static, so it is cleared before each car is built.
		TimeController.levelCompl = false;
		Play.Load(1, () =>
		{
			Play.Dialogs();
			Scenes.Obj("pause").tag = "pause";
			var car = Scenes.Obj("sedan");
			car.AddComponent<Rigidbody>();
			car.AddComponent<RCCCarControllerV2>();
			h = Play.Fill(car.AddComponent<heicalcollision>());
			h.playerLife = new[] { Scenes.Obj("l1"), Scenes.Obj("l2"), Scenes.Obj("l3") };
			h.lifeCount = 3;
		});
		return h;
	}

	static bool Frozen(heicalcollision h) => h.GetComponent<Rigidbody>().isKinematic;

	[Fact]
	public void CashCounterEndsWithSuccessAndTheClosingTotalsAfterNineSeconds()
	{
		var h = Car();
		(checklistSelect.countsmallpiza, checklistSelect.countMediumpiza, checklistSelect.countlargepiza) = (2, 1, 3);
		// The counter reference sits at y 9. The car takes its x and z with y 0, is frozen, and
		// has its controller turned off.
		h.cashcounterref.transform.position = new Vector3(5, 9, 7);
		var counter = Thing("Parkingcashcounter");
		Enter(h, counter);

		Assert.Equal(new Vector3(5, 0, 7), h.transform.position);
		Assert.False(!Frozen(h) || counter.gameObject.activeSelf || h.GetComponent<RCCCarControllerV2>().enabled);
		// Success is hidden at 8.8 s and shows by 9.1 s. The first three value texts then read the
		// three pizza counts, the bonus reads 54  $, and time stops.
		Play.Frames(1, 8.8f);
		Assert.False(D.success.activeSelf);
		Play.Frames(1, 0.3f);
		Assert.True(D.success.activeSelf);
		Assert.Equal(("2", "1", "3", "54  $", 0f), (h.expenseval.text, h.curentbalval.text, h.totalbalval.text, h.lvlbonusval.text, Time.timeScale));
	}

	[Fact]
	public void ParkingTriggersSnapAndFreezeTheCarAndStartTheirScenes()
	{
		var h = Car();
		foreach (var off in new[] { h.lady, h.maincharacater }) off.SetActive(false);
		var refs = new[] { h.parkingRef, h.parkingRef, h.parkingRef2, h.parkingRef3, h.parkingRef4 };
		var names = new[] { "Parking", "Parkinghome", "Parking2", "Parking3", "carparking" };
		for (int i = 0; i < 5; i++)
		{
			// Each reference is raised to y 9 and the car snaps to its x and z with y 0. The car
			// is unfrozen before each trigger so the freeze shows each time. The counter reads 1,
			// 1, 2, 2, 1 over the five.
			refs[i].transform.position = new Vector3(i + 1, 9, 10 * i);
			h.GetComponent<Rigidbody>().isKinematic = false;
			var stop = Thing(names[i]);
			Enter(h, stop);
			Assert.Equal(new Vector3(i + 1, 0, 10 * i), h.transform.position);
			Assert.True(Frozen(h) && !stop.gameObject.activeSelf);
			Assert.Equal(new[] { 1, 1, 2, 2, 1 }[i], heicalcollision.parkingcounter);
		}
		// The count reaches 5. After 50 frames the lady shows, juices2 and car are hidden, and the
		// car is free again.
		Assert.True(maincharacter.count == 5 && h.maincharacater.activeSelf);
		Play.Frames(50);
		Assert.True(h.lady.activeSelf);
		Assert.False(h.juices2.activeSelf || h.car.activeSelf || Frozen(h));

		h.parkingRef.transform.position = new Vector3(7, 9, 7);
		// Parking1lvl3 also snaps to parkingRef and sets the counter back to 1.
		Enter(h, Thing("Parking1lvl3"));
		Assert.Equal((new Vector3(7, 0, 7), 1), (h.transform.position, heicalcollision.parkingcounter));
	}

	[Fact]
	public void EachNonGroundHitHidesALifeAndTheLastOneFailsTheLevel()
	{
		var h = Car();
		// A ground-tagged hit costs no life. Each other hit hides the last shown life, from the
		// right.
		Hit(h, Thing("road", "ground"));
		Assert.True(h.playerLife[2].activeSelf);
		var cone = Thing("cone");
		Hit(h, cone);
		Assert.Equal((true, false), (h.playerLife[1].activeSelf, h.playerLife[2].activeSelf));
		for (int i = 0; i < 2; i++) Hit(h, cone);
		Assert.False(h.playerLife[0].activeSelf);
		// After the third hit, failed is still hidden after a frame and 0.9 s more, with the car
		// frozen. It shows 0.2 s later.
		Play.Frames(1);
		Play.Frames(1, 0.9f);
		Assert.True(Frozen(h) && !D.failed.activeSelf);
		Play.Frames(1, 0.2f);
		Assert.True(D.failed.activeSelf);
	}

	[Fact]
	public void TrafficCarsAndCiviliansFailTheLevel()
	{
		foreach (var civilian in new[] { false, true })
		{
			var h = Car();
			var other = Thing("x", civilian ? "civilian" : "cars");
			// Cars fail through the trigger and civilians through a collision. Both turn off the
			// other's CharterScript, but only the civilian loses its collider.
			if (civilian) Hit(h, other); else Enter(h, other);
			Play.Frames(1);
			Play.Frames(1, 1f);
			Assert.True(D.failed.activeSelf && Frozen(h));
			Assert.False(other.GetComponent<CharterScript>().enabled);
			Assert.Equal(!civilian, other.enabled);
		}
	}

	/// <summary>The walking character with its car parts, some of them off.</summary>
	static maincharacter Walker()
	{
		maincharacter m = null;
		// count is set to 7 to show the load resets it to 0.
		maincharacter.count = 7;
		Play.Load(1, () =>
		{
			Play.Dialogs().gameObject.AddComponent<CameraTargets>().rank3 = Scenes.Obj("lady").transform;
			var g = Scenes.Obj("walker");
			g.AddComponent<Animation>();
			m = Play.Fill(g.AddComponent<maincharacter>());
			foreach (var off in new[] { m.canvas, m.carcamera, m.carcontrol, m.kkmh, m.pizzalady }) off.SetActive(false);
			m.gas.GetComponent<Image>().enabled = false;
		});
		return m;
	}

	[Fact]
	public void CarTriggerPutsTheCharacterIntoTheCar()
	{
		var m = Walker();
		Assert.Equal(0, maincharacter.count);
		// The car trigger sets the count to 1 and swaps walking for driving: collider off,
		// joystick and character hidden, canvas, car camera, controls, kkmh and gas image on.
		var car = Thing("Cubecollidecar");
		Enter(m, car);

		Assert.Equal(1, maincharacter.count);
		Assert.False(car.enabled || m.joystick.activeSelf || m.character.activeSelf);
		Assert.True(m.canvas.activeSelf && m.carcamera.activeSelf && m.carcontrol.activeSelf && m.kkmh.activeSelf && m.gas.GetComponent<Image>().enabled);
	}

	[Fact]
	public void DeliverySpotEndsWithSuccessAfter10Seconds()
	{
		var m = Walker();
		// The pizza lady shows at once. Success is hidden at 10.1 s and shows by 10.3 s, and the
		// camera then targets rank3, the lady.
		Enter(m, Thing("Parkingpizadelivery2"));
		Assert.True(m.pizzalady.activeSelf);
		Assert.False(m.joystick.activeSelf || m.arrowmen.activeSelf);
		Play.Frames(1, 10.1f);
		Assert.False(D.success.activeSelf);
		Play.Frames(1, 0.2f);
		Assert.True(D.success.activeSelf);
		Assert.Equal("lady", Play.MainCamera.GetComponent<CameraTargets>().target.name);
	}

	[Fact]
	public void PizzaBoySwapsBoxForPizzaThenRemovesItself()
	{
		pizzaboy1 boy = null;
		// The box stays past 10.5 s and the pizza replaces it by 10.7 s. The boy is still there at
		// 21.3 s and gone by 21.5 s.
		Play.Load(1, () => boy = Play.Fill(Scenes.Obj("boy").AddComponent<pizzaboy1>()));
		boy.pizza.SetActive(false);
		Play.Frames(1, 10.5f);
		Assert.True(boy.pizzaboyBox.activeSelf);
		Play.Frames(1, 0.2f);
		Assert.True(boy.pizza.activeSelf && !boy.pizzaboyBox.activeSelf);
		Play.Frames(1, 10.6f);
		Assert.NotNull(GameObject.Find("boy"));
		Play.Frames(1, 0.2f);
		Assert.Null(GameObject.Find("boy"));
	}
}
