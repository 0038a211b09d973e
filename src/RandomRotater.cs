using UnityEngine;

public class RandomRotater : MonoBehaviour
{
	public float tumble;    //public so editable in unity

	void Start()
	{
		// Gives a random spin whose magnitude is at most tumble.
		GetComponent<Rigidbody>().angularVelocity = Random.insideUnitSphere * tumble;   //for asteroids
	}
}
