using UnityEngine;

/// <summary>
/// Sets General._Parking while the player's bus is inside this trigger.
/// </summary>
public class ParkingScript : MonoBehaviour {
	
	public GameObject PlayerBus;
	
	void Start () 
	{
		PlayerBus = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	void OnTriggerStay(Collider Bus)
    {
        // Parking is set at speed 2 or less, and cleared when the bus leaves, at any speed.
        if (Bus.tag == "Player" && PlayerBus.GetComponent<RCC_CarControllerV3>().speed <= 2)
        {//check if the detected vehicle is the player
			General._Parking = true;
        }
    }
	void OnTriggerExit(Collider Bus)
    {
        if (Bus.tag == "Player")
        {//check if the detected vehicle is the player
			General._Parking = false;
        }
    }
}
