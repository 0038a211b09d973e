using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossHealth : MonoBehaviour
{
	// Explosions
	public GameObject explosion;
	public GameObject playerExplosion;

	public int scoreValue;
	public int health = 25;
	public GameObject gc;
	public GameController gameController;
	public GameObject cameraObj;
	public Material normalMat;
	public Material hitMat;
	public GameObject model;
	public bool dead;
	public bool boss1 = true; // Boss variant reference

	void Start()
	{
		// Without a GameController, gameController and cameraObj stay unset.
		if (GameObject.Find("GameController") == null)
		{
			return;
		}
		gc = GameObject.Find("GameController");
		gameController = gc.GetComponent<GameController>();
		cameraObj = GameObject.Find("Main Camera");

	}

	void Update()
	{
		// dead makes this run once. Using <= also catches health driven below zero by several hits
		// in one frame.
		if (health <= 0 && !dead) // If boss has no health left, dies
        {
			StartCoroutine(Explode());
			// Clearing firing and firingLaser also makes the dying boss ignore hits and stop
			// killing the player.
			gameObject.GetComponent<BossBehaviour>().firing = false;
			if (gameObject.GetComponent<BossBehaviour>().firingLaser)
            {
				gameObject.GetComponent<BossBehaviour>().firingLaser = false;
				if (gameObject.GetComponent<BossBehaviour>().bigLaser != null) // Ensure big laser is inactive
                {
					gameObject.GetComponent<BossBehaviour>().bigLaser.SetActive(false); 
				}
			}
			cameraObj.GetComponent<ScreenShake>().StartScreenShake();
			dead = true;
		}
	}

	/// <summary>
	/// Shows hitMat for 0.1 s. Overlapping hits each restore normalMat when they finish.
	/// </summary>
	public IEnumerator ShowDamage()
	{
		model.GetComponent<Renderer>().material = hitMat;
		yield return new WaitForSeconds(.1f);
		model.GetComponent<Renderer>().material = normalMat;
	}

	void OnTriggerEnter(Collider other) // Detects when the boss collides with an object
    {
		// Also harmless to the player while sliding in.
		if (gameObject.GetComponent<BossBehaviour>().firing || gameObject.GetComponent<BossBehaviour>().firingLaser) // But boss cannot be hit if not firing
        {
			if (other.tag == "Asteroid" || other.tag == "Powerup" || other.tag == "EnemyShot" || other.tag == "MegaBomb") // Check if a projectile is causing collision
			{
				return;
			}
			if (other.tag == "PlayerShot") // Check if a player's projectile hit the boss
			{
				// One point per shot, so the default health takes 25 hits.
				health--;
				StartCoroutine(ShowDamage());
				Destroy(other.gameObject);
			}
			if (other.tag == "Player") // Check if a player hit the boss
			{
				if (!other.GetComponent<MovementControls>().invincible) // If the player was not invincible, player dies
				{
					Instantiate(playerExplosion, other.transform.position, other.transform.rotation);
					// A copy of the ship is spawned at (15,0,10) before the original is destroyed,
					// but only while lives remain.
					if (gameController != null && gameController.lives >= 1)
					{
						Instantiate(other.gameObject, new Vector3(15, 0, 10), Quaternion.identity);
						gameController.removeLive();
					}
					Destroy(other.gameObject);
				}
				else // If the player was invincible, continue as normal
				{
					return;
				}
			}
			else if (other.tag == "EnergyShield") // If a player gets the shield powerup
			{
				// Taken only when not already invincible. Otherwise the shield stays in play.
				if (!gameController.moveControls.invincible) // Reset the invincibility timer
				{
					gameController.moveControls.invincible = true;
					gameController.moveControls.blinkDuration = 0f;
					gameController.moveControls.protection = gameController.moveControls.StartCoroutine(gameController.moveControls.SpawnProtection());
					Destroy(other.gameObject);
				}
			}
		}
	}

	/// <summary>
	/// Each variant runs three 1.1 s rounds plus a final 0.3 s, about 3.6 s before scoring and
	/// removal.
	/// </summary>
	public IEnumerator Explode() // Boss explode animation
    {
		if (boss1) // boss1
		{
			for (int i = 0; i < 3; i++) // Summon 3 rounds of explosions on the boss's corpse
            {
				// First Explosion
				Instantiate(explosion, transform.position - new Vector3(0, -2, 0), transform.rotation);
				yield return new WaitForSeconds(0.3f);

				// Second Explosion
				Instantiate(explosion, transform.position - new Vector3(4, -2, -6), transform.rotation);
				yield return new WaitForSeconds(0.2f);

				// Third Explosion
				Instantiate(explosion, transform.position - new Vector3(-4, -2, -6), transform.rotation);
				yield return new WaitForSeconds(0.2f);

				// Fourth Explosion
				Instantiate(explosion, transform.position - new Vector3(0, -2, -2.5f), transform.rotation);
				yield return new WaitForSeconds(0.2f);

				// Fifth Explosion
				Instantiate(explosion, transform.position - new Vector3(0, -2, -5f), transform.rotation);
				yield return new WaitForSeconds(0.2f);

			}


				// Final Explosions
				Instantiate(explosion, transform.position - new Vector3(0, -2, 0), transform.rotation);
				Instantiate(explosion, transform.position - new Vector3(4, -2, -5), transform.rotation);
				Instantiate(explosion, transform.position - new Vector3(-4, -2, -5), transform.rotation);
				Instantiate(explosion, transform.position - new Vector3(0, -2, -2.5f), transform.rotation);
				Instantiate(explosion, transform.position - new Vector3(0, -2, -5f), transform.rotation);
				yield return new WaitForSeconds(0.3f);

				gameController.AddScore(scoreValue); // Add score to the player depending on the boss
				Destroy(gameObject); // Destroy the boss
		}
		else
		{
			for (int i = 0; i < 3; i++) // Summon 3 rounds of explosions on the boss's corpse
			{
				// First Explosion
				Instantiate(explosion, transform.position - new Vector3(0, -2, 0), transform.rotation);
				yield return new WaitForSeconds(0.4f);

				// Second Explosion
				Instantiate(explosion, transform.position - new Vector3(2, -2, 0), transform.rotation);
				yield return new WaitForSeconds(0.3f);

				// Third Explosion
				Instantiate(explosion, transform.position - new Vector3(1, -2, 2), transform.rotation);
				yield return new WaitForSeconds(0.2f);

				// Fourth Explosion
				Instantiate(explosion, transform.position - new Vector3(1, -2, -2), transform.rotation);
				yield return new WaitForSeconds(0.2f);
			}

			// Final Explosions
			Instantiate(explosion, transform.position - new Vector3(0, -2, 0), transform.rotation);
			Instantiate(explosion, transform.position - new Vector3(2, -2, 0), transform.rotation);
			Instantiate(explosion, transform.position - new Vector3(1, -2, 2), transform.rotation);
			Instantiate(explosion, transform.position - new Vector3(1, -2, -2), transform.rotation);
			yield return new WaitForSeconds(0.3f);

			gameController.AddScore(scoreValue); // Add score to the player depending on the boss
			Destroy(gameObject); // Destroy the boss
		}
	}
}
