/*
 * Sets the rigidbody's velocity once, along forward times speed.
 */
using UnityEngine;

public class Done_Mover : MonoBehaviour
{
	public float speed;

	void Start ()
	{
		GetComponent<Rigidbody>().velocity = transform.forward * speed;
	}
}
