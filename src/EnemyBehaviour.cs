using UnityEngine;

public class EnemyBehaviour : MonoBehaviour
{
	public GameObject shot;
	private float nextFire;
	public float fireRate = 1.5f;
	public GameObject player;

	void Update()
	{
		// Keeps the first Player found. After it is destroyed, Unity's null comparison triggers a
		// new search.
		if (player == null) // Check if there is another active player, like in the coop mode
        {
			if (GameObject.FindGameObjectWithTag("Player") != null)
            {
				player = GameObject.FindGameObjectWithTag("Player");
			}
        }
		else // Aim at the prescribed player
        {
			transform.LookAt(player.transform);
		}

		// Fires on its timer even with no target, along its current facing.
		if (Time.time > nextFire)
		{
			// Fire
			nextFire = Time.time + fireRate;
			Instantiate(shot, transform.position, transform.rotation);
			GetComponent<AudioSource>().Play();
		}

	}
}
