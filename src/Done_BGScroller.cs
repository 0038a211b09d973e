/*
 * Slides the object forward from its start position by time times scrollSpeed, wrapped into 0 to
 * tileSizeZ so the offset loops.
 */
using UnityEngine;

public class Done_BGScroller : MonoBehaviour {
	public float scrollSpeed;
	public float tileSizeZ;
	
	private Vector3 startPosition;
	
	void Start ()
	{
		startPosition = transform.position;
	}
	
	void Update ()
	{
		float newPosition = Mathf.Repeat(Time.time * scrollSpeed, tileSizeZ);
		transform.position = startPosition + Vector3.forward * newPosition;
	}
}
