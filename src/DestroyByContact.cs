using UnityEngine;

public class DestroyByContact : MonoBehaviour
{
	// Explosions
	public GameObject explosion;
	public GameObject playerExplosion;

	public int scoreValue;
	public GameObject gc;
	public GameController gameController;

	void Start() // Refreference gameController each time
	{
		// Checks if there is a game controller
		if (GameObject.Find("GameController") == null)
		{
			return; // No game controller, return nothing
		}

		gc = GameObject.Find("GameController"); // Finds gameController
		gameController = gc.GetComponent<GameController>(); // Fetches the gameController component
	}

	void OnTriggerEnter(Collider other) // Detects collision
	{
		
		// Hazards ignore each other, so asteroids and enemies don't destroy one another.
		if (other.tag == "Asteroid" || other.tag == "Powerup" || other.tag == "MegaBomb"
			|| other.tag == "Enemy") // MegaBomb supposed to be only used on your shots, just so you don't accidentally force an asteroid into existence
		{
			return;
		}
		if (other.tag == "Player") // If you collide with your ship, kill it
		{
			if (!other.GetComponent<MovementControls>().invincible)
			{
				Instantiate(playerExplosion, other.transform.position, other.transform.rotation);
				// The length check counts the ship just hit, so no respawn happens while another
				// Player-tagged ship is alive.
				if (gameController != null && gameController.lives >= 1
					&& GameObject.FindGameObjectsWithTag("Player").Length <= 1)
				{
					// The copy is made before Destroy so it clones the live ship.
					Instantiate(other.gameObject, new Vector3(14,0,5), Quaternion.identity);

					gameController.removeLive();
				}
				Destroy(other.gameObject);
				// A MegaLaser survives contact and keeps going.
				if (gameObject.tag != "MegaLaser")
                {
					Destroy(gameObject);
                }
			}
			else
			{
				return; // Return nothing
			}
		}
		else if (other.tag == "EnergyShield") // Check collision with an energyShield
		{
			if (!gameController.ship.GetComponent<MovementControls>().invincible) // If you run into a shield while not having one
			{
                // Hitting a shield scores this object, grants invincibility and removes both
                // objects.
                gameController.AddScore(scoreValue); // Gain poitns equal to asteroid
                Instantiate(explosion, transform.position, transform.rotation); // Spawn an explosion

                gameController.moveControls.invincible = true; // Set protection timer to 0
				gameController.moveControls.blinkDuration = 0f;
				gameController.moveControls.protection = gameController.moveControls.StartCoroutine(gameController.moveControls.SpawnProtection());
				Destroy(other.gameObject);
				Destroy(gameObject); // Destroy the asteroid
			}
		}
		else if (other.tag == "PlayerShot")
		{
			// Player shots pass through anything that is not an asteroid or an enemy.
			if (gameObject.tag == "Asteroid" || gameObject.tag == "Enemy") // If you hit an asteroid or enemy, spawn an explosioin and add points
			{
				gameController.AddScore(scoreValue);
				Instantiate(explosion, transform.position, transform.rotation);
				Destroy(other.gameObject);
				Destroy(gameObject);
			}
		}
	}
}
