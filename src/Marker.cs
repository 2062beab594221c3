using UnityEngine;

/// <summary>
/// Hides the map marker and arrow once the player's bus enters this trigger.
/// </summary>
public class Marker : MonoBehaviour {
	
	public GameObject MapMarker;
	public GameObject Arrow;
		
	void Awake()
	{
		MapMarker.SetActive(true);
		Arrow.SetActive(true);
	}
	
	void Start () {
		// Replaces the inspector references with the objects tagged "Marker" and "Arrow". Tag
		// lookup finds only active objects.
		MapMarker = GameObject.FindGameObjectWithTag("Marker");
		Arrow = GameObject.FindGameObjectWithTag("Arrow");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider Bus)
    {
        if (Bus.tag == "Player")
        {//check if the detected vehicle is the player
			MapMarker.SetActive(false);
			Arrow.SetActive(false);
			
        }
    }
}
