using UnityEngine;

public class Mover : MonoBehaviour
{
	public float speed;   //public variable that can be edited by the Unity interface

	void Start()
	{
		// Velocity is set only once, so rotating later does not change the direction of travel.
		GetComponent<Rigidbody>().velocity = transform.forward * speed;   //speed applied in direction GameObject is facing
	}
}
