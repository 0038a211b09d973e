/*
 * When spawned, this takes 5 health from any of three named boss clones that is firing. It then
 * destroys every object tagged Enemy or Asteroid, spawning each one's explosion and adding score
 * through the scene's GameController. After that it grows on x and z each frame and removes itself
 * once x scale reaches 75.
 */
using UnityEngine;

public class megaBomb : MonoBehaviour {
	public GameObject[] asteroidArray;
	public GameObject[] enemyArray;
	public GameObject gc;
	public GameController gameController;
	public GameObject boss;
	public GameObject secondBoss1;
	public GameObject secondBoss2;

	void Start () {
		// Without a GameController the whole sweep is skipped, including the boss damage, but the
		// growth in Update still runs.
		if (GameObject.Find ("GameController") == null) {
			return;
		}
		gc = GameObject.Find ("GameController");
		gameController = gc.GetComponent<GameController> ();
		if (GameObject.Find ("Boss(Clone)") != null) {
			boss = GameObject.Find ("Boss(Clone)");
			if (boss.GetComponent<BossBehaviour>().firing == true) {
				boss.GetComponent <BossHealth>().health -= 5;
			}
		}
		if (GameObject.Find ("SecondBoss(Clone)") != null) {
			secondBoss1 = GameObject.Find ("SecondBoss(Clone)");
			if (secondBoss1.GetComponent<BossBehaviour>().firing == true) {
				secondBoss1.GetComponent <BossHealth>().health -= 5;
			}
		}
		if (GameObject.Find ("SecondBossTwo(Clone)") != null) {
			secondBoss2 = GameObject.Find ("SecondBossTwo(Clone)");
			if (secondBoss2.GetComponent<BossBehaviour>().firing == true) {
				secondBoss2.GetComponent <BossHealth>().health -= 5;
			}
		}
		asteroidArray = GameObject.FindGameObjectsWithTag ("Asteroid");
		enemyArray = GameObject.FindGameObjectsWithTag ("Enemy");
		for (int x = 0; x < enemyArray.Length; x++) {
			gameController.AddScore (10);
			Instantiate (enemyArray[x].GetComponent<DestroyByContact>().explosion, enemyArray[x].transform.position, enemyArray[x].transform.rotation);
			Destroy (enemyArray[x].gameObject);
		}
		for (int y = 0; y < asteroidArray.Length; y++) {
			gameController.AddScore (5);
			Instantiate (asteroidArray[y].GetComponent<DestroyByContact>().explosion, asteroidArray[y].transform.position, asteroidArray[y].transform.rotation);
			// This clears playOnAwake on the explosion prefab after spawning, so later asteroid
			// explosions that share the prefab make no sound.
			asteroidArray[y].GetComponent<DestroyByContact> ().explosion.GetComponent<AudioSource> ().playOnAwake = false;
			Destroy (asteroidArray[y].gameObject);
		}
		if (asteroidArray.Length != 0) {
			// Only the first asteroid's prefab gets its sound turned back on.
			asteroidArray[0].GetComponent<DestroyByContact> ().explosion.GetComponent<AudioSource> ().playOnAwake = true;
		}
	}

	void Update () {
		// Growth is per frame, not per second: starting from x = 1, it takes 93 frames to reach
		// 75.4.
		if (transform.localScale.x < 75) {
			transform.localScale += new Vector3 (0.8f, 0, 0.8f);	
		} else {
			Destroy (gameObject);
		}
	}
}
