/*
 * Each physics step wraps x into 0 to maxWidth and z into 0 to maxHeight, and pins y to 0.
 */
using UnityEngine;

public class Looping : MonoBehaviour
{

	public int maxWidth = 27;
	public int maxHeight = 20;

	void FixedUpdate()
	{
		transform.position = new Vector3(Mathf.Repeat(transform.position.x, maxWidth), 0, Mathf.Repeat(transform.position.z, maxHeight));
	}
}
