using UnityEngine;

public class SpawnSmallerAsteroids : MonoBehaviour
{

	public GameObject asteroid; //smaller asteroid object (prefab)

	private bool isShuttingDown;
	/// <summary>
	/// OnDestroy also runs when the application quits, and the flag stops splitting during that
	/// shutdown.
	/// </summary>
	void OnDestroy()
	{
		if (isShuttingDown)
			return;

		// Without a Player, a destroyed asteroid leaves no pieces behind.
		if (GameObject.FindGameObjectWithTag("Player") != null)
		{ //do not spawn asteroids if player object does not exist on bardestroy
			Instantiate(asteroid, transform.position, Random.rotation);
			Instantiate(asteroid, transform.position, Random.rotation); //two of these instead of rotating self works better for some unknown reason
		}
	}

	/// <summary>
	/// Sent when the application is about to quit.
	/// </summary>
	void OnApplicationQuit()
	{
		isShuttingDown = true;
	}
}
