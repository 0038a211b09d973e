using UnityEngine;
using System.Collections;

public class SpawnPowerups : MonoBehaviour
{
	public GameObject health;
	public GameObject rapidfire;
	public GameObject tripleshot;
	public GameObject shield;
	public GameObject megashot;

	public GameObject gc;
	public GameController gameController;
	private int loops;

	void Start()
	{
		//note: no error check for gc finding, as it should never occur
		if (GameObject.Find("GameController") == null)
		{
			return;
		}
		gc = GameObject.Find("GameController");
		gameController = gc.GetComponent<GameController>();

		StartCoroutine(FirstPowerup()); //for powerup spawning
	}

	public IEnumerator FirstPowerup()
	{
		while (true)
		{
			// The first powerup appears after 15 s, then one every 15 s.
			yield return new WaitForSeconds(15); //spawn one powerup every 15 seconds 
			// x is a whole number from 2 to 24; z is a float from 3.5 to 16.
			Vector3 spawnPosition = new Vector3(Random.Range(2, 25), 0, Random.Range(3.5f, 16)); //spawns one of several possible powerups on random pos
			loops++;
			// Every 6th spawn is a megashot, and the counter then starts again.
			if (loops == 6)   //every 6th time spawns megashot, regardless of players lives
			{
				Instantiate(megashot, spawnPosition, Random.rotation);
				loops = 0;
			}
			else if (gameController.lives < 3)  //spawns all powerups with equal chance
			{
				// Values 0 to 2 each cover a range of 1.0, while 3 covers 0.9, so health is
				// slightly less likely.
				int temp = Mathf.RoundToInt(Random.Range(-0.5f, 3.4f)); //randomly choose powerup
				if (temp == 0) { Instantiate(rapidfire, spawnPosition, Random.rotation); }
				else if (temp == 1) { Instantiate(tripleshot, spawnPosition, Random.rotation); }
				else if (temp == 2) { Instantiate(shield, spawnPosition, Random.rotation); }
				else { Instantiate(health, spawnPosition, Random.rotation); }
			}
			else //health no longer available at full lives, all other powerups stay in pool
			{
				// 0 and 1 each cover 1.0 and 2 covers 0.9, so tripleshot is slightly less likely.
				int temp = Mathf.RoundToInt(Random.Range(-0.5f, 2.4f));
				if (temp == 0) { Instantiate(rapidfire, spawnPosition, Random.rotation); }
				else if (temp == 1) { Instantiate(shield, spawnPosition, Random.rotation); }
				else { Instantiate(tripleshot, spawnPosition, Random.rotation); }
			}
		}
	}
}
