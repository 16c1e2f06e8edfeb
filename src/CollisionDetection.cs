/*
 * Handles collisions of a CharacterController. On the collider named destination it pays a
 * one-time cash reward and opens the success dialog; on a collider tagged fail it opens the
 * failure dialog. Both outcomes stop time and hide the controls.
 */
using UnityEngine;

public class CollisionDetection : MonoBehaviour
{

    public GameObject controls;
    public GameObject playerCube;
    public GameObject[] cashAnim;
    public TextMesh tmCash;
    private static bool val2;
    /// <summary>
    /// Static, so a single payout covers every instance; Start clears it on each scene start.
    /// </summary>
    private static bool rewardPaid = false;

    // Use this for initialization
    void Start()
    {
        rewardPaid = false;
        val2 = false;

        playerCube.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {
    }
    
    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        Debug.Log(hit.collider.name);
        if (hit.collider.name == "destination")
        {
            Debug.Log(hit.collider.name);
            if (!rewardPaid)
            {
                // PlayerPrefs.GetInt returns 0 for a missing key, so the first reward stores 100;
                // a balance of 250 becomes 350.
                PlayerPrefs.SetInt("myCash", PlayerPrefs.GetInt("myCash") + 100);
                tmCash.text = PlayerPrefs.GetInt("myCash").ToString();
                rewardPaid = true;
                Time.timeScale = 0;
                GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Success();
                controls.SetActive(false);
            }
        }

        // Nothing guards this branch, so each repeated hit opens the failure dialog again.
        if (hit.collider.tag == "fail")
        {
            GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Failed();
           
            Time.timeScale = 0;
            controls.SetActive(false);
        }
    }

}
