using UnityEngine;

/// <summary>
/// Ends the game when the bus body collides with anything tagged "Objects"; it only raises a flag
/// and leaves the delay and screens to General.
/// </summary>
public class BusHealth : MonoBehaviour {



	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision collision){
		Debug.Log ("Collision Detected");
		if(collision.gameObject.tag=="Objects"){





			General._Over = true;
			
			
		}
	}
}
