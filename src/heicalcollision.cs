/*
 * Runs the player vehicle's level flow from physics events. Trigger entries are matched by
 * collider name or tag. Parking zones snap the car onto a reference transform, freeze its
 * rigidbody, hide the driving controls and start timed coroutines. These coroutines play stop
 * animations and then either restore driving or hand the camera on. The cash-counter and house
 * zones start the delayed level-complete sequence. Solid hits cost lives and can fail the level,
 * stall named traffic cars for five seconds, or fail it outright on a civilian. Update separately
 * watches TimeController.levelCompl to run the success sequence.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class heicalcollision : MonoBehaviour {
    private RaycastHit hit;
    public GameObject sitposition;
    public GameObject arrowcharacter;
	public GameObject cubeposition;
	public GameObject maincharacater;
	public GameObject carcontrol;
	public GameObject parking;
	public GameObject parkinghome;
	public GameObject headlights;
    public GameObject parking3;
	public GameObject destinationPoint;
    public GameObject parking2;
    public GameObject cashcounter;
    public GameObject cashperson;
    public GameObject cartitlecontrolbutton;
    public GameObject carcamera;
    public GameObject cartiltbody;
	public GameObject fruitproduct1;
    public GameObject fruitproduct2;
	public GameObject juices1;
    public GameObject juices2;
    public GameObject carfinal1;
    public GameObject carfinal1tyres;
    public GameObject carfinal1wheels;
    public GameObject carfinal2;
    public GameObject carfinal2tyres;
    public GameObject carfinal2wheels;
    public GameObject hummercar1;
    public GameObject hummercar1tyres;
    public GameObject hummercar1wheels;
    public GameObject hummercar2;
    public GameObject hummercar2tyres;
    public GameObject hummercar2wheels;
    public GameObject arrowcar;
    public GameObject lady;
    public GameObject moveturnjoystick;
    public GameObject parkingRef;
    public GameObject parkingRef2;
    public GameObject parkingRef3;
    public GameObject parkingRef4;
    public GameObject carperson;
    public GameObject car;
    public GameObject cashcounterref;
    public GameObject  hummer;
    public GameObject htyre1;
	public GameObject htyre2;
	public GameObject htyre3;
	public GameObject htyre4;
    public TextMesh expenseval;
    public TextMesh curentbalval;
    public TextMesh totalbalval;
    public TextMesh lvlbonusval;
    /// <summary>
    /// Number of pizzas, filled in by lvlcomplete from the three static counts in checklistSelect.
    /// </summary>
    int pizzaCount;
    /// <summary>
    /// Payout shown on the completion dialog: pizzaCount times 9.
    /// </summary>
    int totalnetamount;
    Camera cam;
    //Damage
    public GameObject[] playerLife;
    public AudioClip completeSound;
    public AudioClip crash;
	/// <summary>
	/// Set to 1 by the first-parking zones and carparking, and to 2 by Parking2. It is public
	/// static, so it outlives a scene reload and Start resets it.
	/// </summary>
	public static int parkingcounter = 0;
	/// <summary>
	/// Set to 1 when the car reaches the Parkinghome zone; reset in Start.
	/// </summary>
	public static int parkingcounter2 = 0;
    public GameObject arrow1;
    public GameObject arrow2;
    public GameObject arrow3;
    public GameObject arrow4;
     public GameObject parking22;
    public GameObject parking33;
    public GameObject parking44;
    public GameObject wall2;
    public GameObject liefs;
    private bool p2;
	private bool p3;
    private bool p4;

    private bool p;
    public static bool pizzaboy;
    public GameObject gamecontrol;
    public GameObject vanObj;
	public GameObject hukIcon;
	/// <summary>
	/// Gates the Parkingcashcounter branch so its snap and coroutines run once; cleared at the end
	/// of that branch.
	/// </summary>
	public bool checking = true;
	/// <summary>
	/// Starts at 150 and drops by one on each damaging collision.
	/// </summary>
	private int life =150;
	/// <summary>
	/// Number of life icons still shown. A damaging hit hides playerLife[lifeCount-1] and then
	/// decrements. With lifeCount 3 the hits hide indices 2, 1 and 0, and the hit on index 0 starts
	/// levelFailed instead of decrementing.
	/// </summary>
	public int lifeCount;

    /// <summary>
    /// Set when the last life is lost so later contacts skip the damage branch; OnCollisionExit
    /// from any non-ground collider clears it.
    /// </summary>
    private bool isCollided;

    //Sound
    public AudioClip failSound;

    // Use this for initialization
    void Start()
    {
        // Static fields keep their values across scene loads, so each start of the level zeroes
        // them here.
        parkingcounter = 0;
        parkingcounter2 = 0;
        totalnetamount = 0;
        chk1 = false;
        pizzaCount = 0;
        p = false;
        pizzaboy = false;
        // FindWithTag only returns active objects, so the "pause" object must already be active in
        // the scene or this line throws.
        GameObject.FindWithTag("pause").SetActive(true);
        // Cached for enim, which needs GameDialogs from this camera.
        cam = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();
        enimStarted = false;
    }

    bool enimStarted;
    // Update is called once per frame
    void Update()
    {
        if (TimeController.levelCompl && !enimStarted)
        {
            // enimStarted keeps enim to one start while levelCompl stays true.
            enimStarted = true;
            StartCoroutine("enim");

        }
    }
    /// <summary>
    /// Leaving the hurdle stand plays "hurdles2", the counterpart of "hurdles1" played on entry
    /// below.
    /// </summary>
    void OnTriggerExit(Collider col)
    {
        if(col.tag == "hurdlestand")
        {
            GameObject.FindWithTag("hurdle").GetComponent<Animation>().Play("hurdles2");
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "hurdlestand")
        {
            GameObject.FindWithTag("hurdle").GetComponent<Animation>().Play("hurdles1");
        }

        // Touching a "cars" trigger freezes this car, stops the other car's CharterScript so it
        // halts too, and starts the failure sequence.
        if (col.tag == "cars")
        {
            transform.GetComponent<Rigidbody>().isKinematic = true;
            col.gameObject.GetComponent<CharterScript>().enabled = false;
            StartCoroutine("levelFailed");
        }

        // "enter1" plays the rod's default clip; "enter2" plays the named "rod2" clip.
        if (col.tag == "enter1")
        {
            GameObject.FindWithTag("rod").GetComponent<Animation>().Play();
        }

        if (col.tag == "enter2")
        {
            GameObject.FindWithTag("rod").GetComponent<Animation>().Play("rod2");
        }

        if (col.name == "parkingcube")
        {
            Debug.Log("Car Collided with the box!");
        }
        if (col.name == "parkingcube")
        {
            Debug.Log("Car Collided with the box!");
        }
        // First-stop zones for each level. The zone is deactivated so it cannot fire again. The
        // car takes parkingRef's x and z but keeps its own y, so it stays at its current height,
        // and it copies parkingRef's rotation. SendMessageUpwards calls SetTar on the main camera
        // object and its parents.
        if (col.name == "Parking" || col.name == "Parking232" || col.name == "Parking1lvl3" || col.name == "Parking1lvl4" || col.name == "Parking1lvl5" || col.name == "Parking1lvl6" || col.name == "Parking1lvl7" || col.name == "Parking1lvl8" || col.name == "Parking1lvl9")
        {
            headlights.SetActive(false);
            col.gameObject.SetActive(false);
            transform.GetComponent<Rigidbody>().isKinematic = true;
            parkingcounter = 1;
           cartitlecontrolbutton.SetActive(false);
			arrowcar.SetActive(false);
			carcamera.SetActive(false);
			transform.position = new Vector3(parkingRef.transform.position.x, transform.position.y, parkingRef.transform.position.z);
			transform.rotation = parkingRef.transform.rotation;
			GameObject.FindWithTag("MainCamera").SendMessageUpwards("SetTar");
        }
		// Hands control from the car to the on-foot character. The character is placed at
		// cubeposition, the driving controls and camera are hidden, the joystick is shown, and the
		// static maincharacter.count is set to 5.
		if (col.name == "Parkinghome") {
			parkingcounter2 = 1;
			print ("trueeeeeeeeeeee");
			col.gameObject.SetActive (false);
            sitposition.SetActive(false);
			transform.GetComponent<Rigidbody> ().isKinematic = true;
			maincharacater.SetActive (true);
			maincharacater.transform.position = cubeposition.transform.position;
            arrowcharacter.SetActive(true);
            cartitlecontrolbutton.SetActive(false);
			carcontrol.SetActive (false);
			arrowcar.SetActive(false);
			carcamera.SetActive(false);
			moveturnjoystick.SetActive(true);
            maincharacter.count = 5;
			transform.position = new Vector3(parkingRef.transform.position.x, transform.position.y, parkingRef.transform.position.z);
			transform.rotation = parkingRef.transform.rotation;
		}
        // Same snap as the first-stop zones, but onto parkingRef2, with the tilt body also hidden.
        // carsperson01 gives driving back about 4.5 s later, and parkingcounter becomes 2.
        if (col.name == "Parking2"){
            col.gameObject.SetActive(false);
           transform.GetComponent<Rigidbody>().isKinematic = true;
            cartitlecontrolbutton.SetActive(false);
			cartiltbody.SetActive(false);
			arrowcar.SetActive(false);
			carcamera.SetActive(false);
			transform.position = new Vector3(parkingRef2.transform.position.x, transform.position.y, parkingRef2.transform.position.z);
			transform.rotation = parkingRef2.transform.rotation;
			GameObject.FindWithTag("MainCamera").SendMessageUpwards("SetTar");
            StartCoroutine("carsperson01");
            parkingcounter = 2;
        }
        // These zones snap onto parkingRef2 but hand off to carsperson2 and disable gamecontrol.
        // Nothing here re-enables driving.
        if (col.name == "Parking112" || col.name == "Parking2lvl2" || col.name == "Parking2lvl3" || col.name == "Parking2lvl4" || col.name == "Parking2lvl5" || col.name == "Parking2lvl6" || col.name == "Parking2lvl7" || col.name == "Parking2lvl8" || col.name == "Parking2lvl9") {
			col.gameObject.SetActive(false);
			transform.GetComponent<Rigidbody> ().isKinematic = true;
			transform.position = new Vector3(parkingRef2.transform.position.x, transform.position.y, parkingRef2.transform.position.z);
			transform.rotation = parkingRef2.transform.rotation;
			GameObject.FindWithTag("MainCamera").SendMessageUpwards("SetTar");
			StartCoroutine("carsperson2");
            gamecontrol.SetActive (false);
    	}
        // Like the branch above, but with parkingRef3 and carsperson3.
        if (col.name == "Parking3" || col.name == "Parking3lvl2" || col.name == "Parking3lvl3" || col.name == "Parking3lvl4" || col.name == "Parking3lvl5" || col.name == "Parking3lvl6" || col.name == "Parking3lvl7" || col.name == "Parking3lvl8" || col.name == "Parking3lvl9")
        {
            col.gameObject.SetActive(false);
            transform.GetComponent<Rigidbody>().isKinematic = true;
            transform.position = new Vector3(parkingRef3.transform.position.x, transform.position.y, parkingRef3.transform.position.z);
            transform.rotation = parkingRef3.transform.rotation;
            GameObject.FindWithTag("MainCamera").SendMessageUpwards("SetTar");
            StartCoroutine("carsperson3");
            gamecontrol.SetActive(false);
        }

        // Snaps onto parkingRef4 without any camera message; carpark shows the lady and the
        // joystick 0.2 s later.
        if (col.name == "carparking")
        {
            col.gameObject.SetActive(false);
            transform.GetComponent<Rigidbody>().isKinematic = true;
            parkingcounter = 1;
            cartitlecontrolbutton.SetActive(false);
            arrowcar.SetActive(false);
            carcamera.SetActive(false);
            transform.position = new Vector3(parkingRef4.transform.position.x, transform.position.y, parkingRef4.transform.position.z);
            transform.rotation = parkingRef4.transform.rotation;
            StartCoroutine("carpark");
        }
        // Besides freezing physics, this branch disables RCCCarControllerV2 so the car cannot
        // drive off. cashcounter1 and lvlcomplete run side by side, so the cashier animation plays
        // during lvlcomplete's 9 s wait.
        if (col.name == "Parkingcashcounter" && checking)
        {
            col.gameObject.SetActive(false);
            cartitlecontrolbutton.SetActive(false);
            transform.GetComponent<Rigidbody>().isKinematic = true;
			transform.GetComponent<RCCCarControllerV2>().enabled = false;
			transform.position = new Vector3(cashcounterref.transform.position.x, transform.position.y, cashcounterref.transform.position.z);
			transform.rotation = cashcounterref.transform.rotation;
			carcamera.SetActive(false);
			GameObject.FindWithTag("MainCamera").SendMessageUpwards("ccounter");
            StartCoroutine("cashcounter1");
            StartCoroutine("lvlcomplete");
            gamecontrol.SetActive(false);
			checking = false;
        }
        // Only starts the completion countdown; the car is not snapped or frozen here.
        if (col.name == "housepark") {
			StartCoroutine("lvlcomplete");

		}
    }//------------fin trigger

    /// <summary>
    /// Runs 3 s after levelCompl is seen. It freezes the car, plays the completion sound, opens the
    /// success dialog, disables gamecontrol and pauses the game.
    /// </summary>
    IEnumerator enim()
    {
        yield return new WaitForSeconds(3);
        transform.GetComponent<Rigidbody>().isKinematic = true;
        GetComponent<AudioSource>().clip = completeSound;
        GetComponent<AudioSource>().PlayOneShot(completeSound);
        cam.GetComponent<GameDialogs>().Dia_Success();
        gamecontrol.SetActive(false);
        // A timeScale of 0 also halts any scaled WaitForSeconds still pending in other coroutines
        // on this object.
        Time.timeScale = 0;
    }

    //Damage

    void OnCollisionEnter(Collision col)
    {
        Debug.Log("Bus Takra with Cone "+ col.collider.name + "jjj"+col.collider.tag);

        // Damage applies only to colliders whose tag is outside this exempt list, and only while
        // isCollided is false.
        if (col.collider.tag!="ground" && col.collider.tag != "destination" && col.collider.tag != "hummer" && col.collider.tag!="hurdlestand" && col.collider.tag != "parkref" && !isCollided)
        {
            Handheld.Vibrate();
            life--;
            playerLife[lifeCount-1].SetActive(false);
            if(lifeCount > 1)
            {
                lifeCount--;
            }else
            {
                StartCoroutine("levelFailed");
                isCollided = true;

            }
           

            if (col.collider.name == "cone")
            {
                Debug.Log("Bus Takra with Cone");

            }
        }
        // Each named traffic car is stopped by disabling its CharterScript and swapping its tyres
        // object for its wheels object. The matching control coroutine reverses both after 5 s.
        if (col.collider.name == "hummercar1")
        {
            hummercar1.GetComponent<CharterScript>().enabled = false;
            hummercar1tyres.SetActive(false);
            hummercar1wheels.SetActive(true);
            StartCoroutine("hummercar1control");
        }
        if (col.collider.name == "hummercar2")
        {
            hummercar2.GetComponent<CharterScript>().enabled = false;
            hummercar2tyres.SetActive(false);
            hummercar2wheels.SetActive(true);
            StartCoroutine("hummercar2control");
        }
        if (col.collider.name == "carfinal1")
        {
            print("ssssssssss");
            carfinal1.GetComponent<CharterScript>().enabled = false;
            carfinal1tyres.SetActive(false);
            carfinal1wheels.SetActive(true);
            StartCoroutine("carfinal1control");
        }
        if (col.collider.name == "carfinal2")
        {
            carfinal2.GetComponent<CharterScript>().enabled = false;
            carfinal2tyres.SetActive(false);
            carfinal2wheels.SetActive(true);
            StartCoroutine("carfinal2control");
        }
        // Hitting a civilian plays its "death" clip and disables its CharterScript and BoxCollider
        // so it neither moves nor collides again. The level then fails.
        if (col.collider.tag == "civilian")
        {
			col.collider.gameObject.GetComponent<Animation>().Play ("death");
            col.transform.GetComponent<CharterScript>().enabled = false;
			col.transform.GetComponent<BoxCollider>().enabled = false;
			StartCoroutine("levelFailed");
        }

    }
    /// <summary>
    /// Reached from trigger, collision and civilian paths alike. After 0.02 s it hides the car
    /// camera and controls and freezes the car. One second later it shows the failure dialog and
    /// pauses.
    /// </summary>
    IEnumerator levelFailed()
    {
        yield return new WaitForSeconds(0.02f);
		carcamera.SetActive(false);
		GetComponent<Rigidbody> ().isKinematic = true;
        cartitlecontrolbutton.SetActive(false);
        yield return new WaitForSeconds(1.0f);
        GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Failed();
        Time.timeScale = 0;
        Debug.Log("Bhai g dobara start karo");
    }
    /// <summary>
    /// After 0.2 s shows the lady and the joystick for the on-foot part.
    /// </summary>
    IEnumerator carpark()
    {
        yield return new WaitForSeconds(0.2f);
        lady.SetActive(true);
        moveturnjoystick.SetActive(true);
    }
    /// <summary>
    /// Hides the two fruit products 1.5 s apart. After a further 1.5 s it restores the tilt body,
    /// car camera, physics, tilt control and arrow, so the car drives again 4.5 s after the start.
    /// </summary>
    IEnumerator carsperson()
    {
        yield return new WaitForSeconds(1.5f);
        fruitproduct1.SetActive(false);
        yield return new WaitForSeconds(1.5f);
        fruitproduct2.SetActive(false);
        yield return new WaitForSeconds(1.5f);
        cartiltbody.SetActive(true);
        carcamera.SetActive(true);
        transform.GetComponent<Rigidbody> ().isKinematic = false;
        cartitlecontrolbutton.SetActive(true);
		arrowcar.SetActive(true);

    }
    /// <summary>
    /// Same timing as carsperson, but clearing the two juice objects.
    /// </summary>
    IEnumerator carsperson01()
    {
        yield return new WaitForSeconds(1.5f);
        juices1.SetActive(false);
        yield return new WaitForSeconds(1.5f);
        juices2.SetActive(false);
        yield return new WaitForSeconds(1.5f);
        cartiltbody.SetActive(true);
        carcamera.SetActive(true);
        transform.GetComponent<Rigidbody>().isKinematic = false;
        cartitlecontrolbutton.SetActive(true);
        arrowcar.SetActive(true);

    }
    /// <summary>
    /// Plays the person's "left" clip. 1.5 s later it sends "targetrank2" to the camera, hides the
    /// car and sets chk1.
    /// </summary>
    IEnumerator carsperson2()
    {
        yield return new WaitForSeconds(1.5f);
        carperson.GetComponent<Animation>().Play("left");
        yield return new WaitForSeconds(1.5f);
		GameObject.FindWithTag ("MainCamera").SendMessageUpwards ("targetrank2");
		car.SetActive (false);
        chk1 = true;
	}
	/// <summary>
	/// Identical to carsperson2 except that it sends "targetrank3".
	/// </summary>
	IEnumerator carsperson3()
	{
		yield return new WaitForSeconds(1.5f);
		carperson.GetComponent<Animation>().Play("left");
		yield return new WaitForSeconds(1.5f);
		GameObject.FindWithTag ("MainCamera").SendMessageUpwards ("targetrank3");
		car.SetActive (false);
		chk1 = true;
	}
    /// <summary>
    /// Public static flag, reset in Start and set true once carsperson2 or carsperson3 finishes.
    /// </summary>
    public static bool chk1 = false;
	/// <summary>
	/// After 0.3 s plays the cashier's "move" clip.
	/// </summary>
	IEnumerator cashcounter1()
	{
		yield return new WaitForSeconds(0.3f);
		cashperson.GetComponent<Animation>().Play("move");
	}
    /// <summary>
    /// After 9 s it pauses the game and shows the success dialog. No yield follows, so the totals
    /// below are written in the same frame. Example: 2 small, 1 medium and 3 large give pizzaCount
    /// 6 and totalnetamount 54, shown as "54  $". The three text fields receive the small, medium
    /// and large counts in that order.
    /// </summary>
    IEnumerator lvlcomplete()
    {
        yield return new WaitForSeconds(9f);
        Time.timeScale = 0;
        GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Success();
        pizzaCount = checklistSelect.countsmallpiza + checklistSelect.countMediumpiza + checklistSelect.countlargepiza;
        totalnetamount = pizzaCount*9;
        expenseval.text = checklistSelect.countsmallpiza.ToString();
        curentbalval.text = checklistSelect.countMediumpiza.ToString();
        totalbalval.text = checklistSelect.countlargepiza.ToString();
        lvlbonusval.text = totalnetamount + "  $";
    }
    /// <summary>
    /// Each of these four coroutines gives its car movement back after 5 s and swaps the wheels
    /// object back to the tyres object.
    /// </summary>
    IEnumerator hummercar1control()
	{
        yield return new WaitForSeconds(5f);
		hummercar1.GetComponent<CharterScript>().enabled = true;
		hummercar1tyres.SetActive(true);
		hummercar1wheels.SetActive(false);
    }
    IEnumerator hummercar2control()
	{
        yield return new WaitForSeconds(5f);
		hummercar2.GetComponent<CharterScript>().enabled = true;
		hummercar2tyres.SetActive(true);
		hummercar2wheels.SetActive(false);
    }
    IEnumerator carfinal1control()
    {
        yield return new WaitForSeconds(5f);
        carfinal1.GetComponent<CharterScript>().enabled = true;
        carfinal1tyres.SetActive(true);
        carfinal1wheels.SetActive(false);
    }
    IEnumerator carfinal2control()
    {
        yield return new WaitForSeconds(5f);
        carfinal2.GetComponent<CharterScript>().enabled = true;
        carfinal2tyres.SetActive(true);
        carfinal2wheels.SetActive(false);
    }
    void OnCollisionExit(Collision col)
    {
        // Separating from any non-ground collider re-arms the damage check by clearing isCollided.
        if (col.collider.tag != "ground")
        {
            isCollided = false;
        }

        if (col.collider.tag == "hummer")
        {
            StartCoroutine("hummercontrol");
        }

    }
   
}
