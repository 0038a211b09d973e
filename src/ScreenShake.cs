/*
 * Shakes this object by nudging its x and z back and forth every 0.1 seconds, then snaps it back
 * to a fixed origin.
 */
using UnityEngine;
using System.Collections;

public class ScreenShake : MonoBehaviour
{
	public bool shaking = true;
	public Vector3 origin = new Vector3 { x = 13.5f, y = 10f, z = 10f };
	private int loops;

	public void StartScreenShake() //called from outside, initializes local variables
	{
		shaking = true;
		loops = 0;
		StartCoroutine(ShakeScreen());
	}

	public IEnumerator ShakeScreen()
	{
		while (shaking)
		{
			gameObject.transform.position -= new Vector3(Random.Range(0.1f, 0.3f), 0.0f, Random.Range(0.1f, 0.3f));
			yield return new WaitForSeconds(0.1f);
			gameObject.transform.position += new Vector3(Random.Range(0.1f, 0.3f), 0.0f, Random.Range(0.1f, 0.3f));
			yield return new WaitForSeconds(0.1f);
			loops += 1;
			// loops starts at 0, so the shake runs 17 cycles of 0.2 seconds, about 3.4 seconds.
			if (loops > 16) //stop shaking after 16 loops
			{
				shaking = false;
			}
		}
		if (!shaking) //position reset afterwards
		{
			// The subtracted and added amounts are drawn separately, so the position drifts; this
			// undoes that drift.
			gameObject.transform.position = origin;
		}
	}
}
