// Stand-in for the Realistic Car Controller: the bus's speed, which the host sets, and the shared
// steering settings.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
	public float speed;
}

public class RCC_Settings
{
	public static readonly RCC_Settings Instance = new RCC_Settings ();
	public bool useSteeringWheelForSteering;
	public bool useAccelerometerForSteering;
}
