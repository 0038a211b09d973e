using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs in both the menu and the game scene. In the menu it only spawns asteroids; in the game it
/// also owns waves, score, lives, powerups and the game-over sequence.
/// </summary>
public class GameController : MonoBehaviour
{

	public GameObject hazard;  //for asteroids
	public int hazardCount;   //for asteroid count
	private GameObject[] hazardCheck;   //to check for asteroid count
	private Text scoreText;
	private Text waveText;
	public int score;
	public Text gameOver;
	public int waveCounter = 1;
	private Text finalScore;
	private Text powerupText;
	private Text bossText;
	public bool gameIsOver;
	public GameObject lifeCounter;

	public GameObject boss;
	public GameObject boss2;
	public GameObject boss22;
	public GameObject easyEnemy;
	public GameObject hardEnemy;
	private bool menu;
	public GameObject ship;
	public MovementControls moveControls;
	public int lives = 3;
	public GameObject energyShield;
	private Coroutine tripleShotRoutine;
	private Coroutine rapidFireRoutine;

	void Start ()
	{
		//Resets variables when current scene is not main game scene
		if (GameObject.Find("ScoreText") == null && GameObject.Find("WaveText") == null)   //if scene is not game scene
		{
			// The menu has no UI references, so UpdateScore must never run here, and SpawnWaves
			// skips the ship setup while menu is true.
			menu = true;
			hazardCount = 5;
			SpawnWaves();
		} else
		{
			scoreText = GameObject.Find("ScoreText").GetComponent<Text>();
			waveText = GameObject.Find("WaveText").GetComponent<Text>();
			gameOver = GameObject.Find("GameOver").GetComponent<Text>();
			finalScore = GameObject.Find("FinalScore").GetComponent<Text>();
			powerupText = GameObject.Find("PowerupText").GetComponent<Text>();
			bossText = GameObject.Find("BossWave").GetComponent<Text>();
			moveControls = ship.GetComponent<MovementControls>();
			UpdateScore();
			SpawnWaves();
		}
	}

	void Update()
	{
		if (!gameIsOver && !menu)
		{
			// The ship and its controls are looked up again every frame so later calls act on the
			// current Player object. While no Player exists, the last references are kept.
			if(GameObject.FindGameObjectWithTag("Player") != null) {
				ship = GameObject.FindGameObjectWithTag("Player"); 
				moveControls = ship.GetComponent<MovementControls>();
			}
			hazardCheck = GameObject.FindGameObjectsWithTag("Asteroid"); //checks for number of asteroids
			// A new wave starts only when no asteroids, bosses or enemies are left and a Player
			// exists, so no wave advances while the ship is gone.
			if (hazardCheck.Length == 0 && GameObject.Find("SecondBossTwo(Clone)") == null && GameObject.Find("SecondBoss(Clone)") == null && GameObject.Find("Boss(Clone)") == null
				&& GameObject.FindGameObjectsWithTag("Enemy").Length == 0 && GameObject.FindGameObjectsWithTag("Player").Length >= 1) //checks if there are no asteroids left and no boss.
			{ //Spawn new wave

				waveCounter += 1; //increment wave counter
				// Bomb ammo is granted on waves 3, 6, 9 and so on. AddBombAmmo ignores it once
				// ammo reaches 3.
				if(waveCounter%3 == 0) {
					moveControls.AddBombAmmo();
				}
				// Waves 2 to 5 spawn 2 to 5 asteroids. From wave 6 on, hazardCount stays at 5.
				if (waveCounter <= 5) //so only increase hazardCount for 4 waves
				{
					hazardCount = waveCounter;
				}

				// The order of these checks matters because the first match wins. Wave 30 gets the
				// second boss, wave 12 the boss, wave 15 the 5th-wave mix. Boss waves spawn no
				// asteroids and start no spawn protection.
				if(waveCounter%10 == 0) { //every 10th wave spawns 2nd boss
					SpawnSecondBoss();	
				} else if(waveCounter%6 == 0)  //every 6th wave spawns boss, otherwise spawns asteroids!
				{
					SpawnBoss();
				} else if (waveCounter%5 == 0) //every 5th wave spawns more stuff
				{
					SpawnEnemy();
					SpawnHardEnemy();
					SpawnWaves();
				} else if(waveCounter%4 == 0) { //every 4th wave spawns more stuff
					SpawnEnemy();
					SpawnEnemy();
					SpawnWaves();
				} else if(waveCounter%3 == 0) { //every third wave spawns some stuff
					SpawnHardEnemy();
					SpawnWaves();
				} else if(waveCounter%2 == 0) { //every second wave spawns some stuff
					SpawnEnemy();
					SpawnWaves();
				} else {
					SpawnWaves(); //regularwave with more asteroids each wave
				}

				UpdateScore(); //update ui
			}
		}

		// Game over needs lives to be exactly 0. The gameIsOver flag makes this block run only
		// once.
		if (lives == 0 && GameObject.FindGameObjectWithTag("Player") == null && !gameIsOver) //if all lives are lost and player object does not exist anymore
		{
			StartCoroutine(backToStartScreen()); //Before finalizing, wait 4s, then go to the leaderboard scene. 
			StartCoroutine(FlashText());  //start blink text
			finalScore.text = "FINAL SCORE: " + score; //set FINAL score text
			// The texts are cleared before gameIsOver is set, and UpdateScore does nothing
			// afterwards, so they stay empty.
			scoreText.text = string.Empty;
			waveText.text = string.Empty;
			bossText.text = string.Empty;
			powerupText.text = string.Empty;
			setScores();  //save current score
			// LifeCounter with 0 hides every bomb sprite.
			moveControls.bombCounter.GetComponent<LifeCounter>().UpdateCounter(0); //adjust megabomb counter

			gameIsOver = true; //finalize everything
		}
	}

	void SpawnWaves() //Spawn waves
	{
		if (!menu)
		{
			moveControls.invincible = true;
			moveControls.blinkDuration = 0.0f;
			// The old protection is stopped first so two blink loops never toggle the renderer at
			// once.
			if (moveControls.protection != null) moveControls.StopCoroutine(moveControls.protection); //restarts a running spawnprotection
			moveControls.protection = moveControls.StartCoroutine(moveControls.SpawnProtection()); //spawnprotection per wave
		}
		for (int i = 0; i < hazardCount; i++)
		{
			// Random.Range with ints excludes the maximum, so x and z are whole numbers from 0 to
			// 24.
			Vector3 spawnPosition = new Vector3(Random.Range(0, 25), 0, Random.Range(0, 25));
			Instantiate(hazard, spawnPosition, Random.rotation);
		}
	}

	void SpawnSecondBoss()
	{
		Instantiate(boss2, new Vector3(-10, -2, 15), new Quaternion(0, 0, 0, 0));
		Instantiate(boss22, new Vector3(37, -2, 5), new Quaternion(0, 180, 0, 0));
		StartCoroutine(BossTextFlash());
	}

	void SpawnBoss()
	{
		Instantiate(boss, new Vector3(14, -2, 26), new Quaternion(0, 180, 0, 0));
		StartCoroutine(BossTextFlash());
	}

	void SpawnEnemy()
	{
		Vector3 spawnPosition = new Vector3(Random.Range(0, 25), 0, Random.Range(0, 25));
		Instantiate(easyEnemy, spawnPosition, Random.rotation);
	}

	void SpawnHardEnemy()
	{
		Vector3 spawnPosition = new Vector3(Random.Range(0, 25), 0, Random.Range(0, 25));
		Instantiate(hardEnemy, spawnPosition, Random.rotation);
	}

	public void removeLive() //removes a life from the lifecounter, then adjusts the UI
	{
		lives -= 1;
		lifeCounter.GetComponent<LifeCounter>().UpdateCounter(lives);
		UpdateScore();
	}

	public void AddScore(int newScore) //adds score, then updates it through UI
	{
		score += newScore;
		UpdateScore();
	}

	/// <summary>
	/// WaitForSeconds uses scaled time, so this delay would not pass while timeScale is 0.
	/// </summary>
	public IEnumerator backToStartScreen() //loads the leaderboard scene after a short delay
	{
		yield return new WaitForSeconds(4);
		Application.LoadLevel("LeaderboardScene");
	}


	void UpdateScore() //Updates the score text
	{
		if (!gameIsOver)
		{
			scoreText.text = "SCORE: " + score;
			waveText.text = "WAVE: " + waveCounter;
		}
	}

	//Animation methods

	public IEnumerator FlashText() //flashing game over text
	{
		// This loop never ends by itself; it stops only when the scene is left. One cycle takes 1
		// s.
		while (true)
		{
			gameOver.text = "GAME OVER";
			yield return new WaitForSeconds(0.5f);
			gameOver.text = " ";
			yield return new WaitForSeconds(0.5f);
		}
	}

	/// <summary>
	/// Three cycles of 0.9 s shown and 0.4 s hidden take about 3.9 s. The loop stops early once the
	/// game is over.
	/// </summary>
	public IEnumerator BossTextFlash() //flashing boss text
	{
		bool timedLoop = true;
		int loops = 0;
		while (timedLoop)
		{
			if (!gameIsOver)
			{
				bossText.text = "BOSS WAVE";
				yield return new WaitForSeconds(0.9f);
				bossText.text = string.Empty;
				yield return new WaitForSeconds(0.4f);
				loops++;
				if (loops >= 3)
				{
					timedLoop = false; break;
				}
			}
			else
			{
				break;
			}
		}
	}


	/// <summary>
	/// Each flag is handled on its own, so one pickup can grant several effects.
	/// </summary>
	public void getPowerup(bool life, bool tripleshot, bool rapidfire, bool shield) //handles the powerups
	{
		if (life && lives < 3 && !gameIsOver)   //Restores life up to 3
		{
			lives += 1;
			StartCoroutine(getPowerupText("EXTRA LIFE"));
			lifeCounter.GetComponent<LifeCounter>().UpdateCounter(lives);
		}
		if (tripleshot)  //adds tripleshot
		{
			// Restarting the timer gives a full 7.5 s from the latest pickup, so an older timer
			// cannot end the effect early.
			if (tripleShotRoutine != null) StopCoroutine(tripleShotRoutine); //restarts timed power effect for multiple pickups
			StartCoroutine(getPowerupText("TRIPLE SHOT"));
			moveControls.tripleShotActive = true;
			tripleShotRoutine = StartCoroutine(timedTripleShot());
		}
		if (rapidfire) //adds rapidfire
		{
			if (rapidFireRoutine != null) StopCoroutine(rapidFireRoutine); //restarts timed power effect for multiple pickups
			StartCoroutine(getPowerupText("RAPID FIRE"));
			moveControls.fireRate = 0.15f; //decrease spawn time of missiles
			rapidFireRoutine = StartCoroutine(timedRapidFire());
		}
		if (shield && GameObject.FindGameObjectWithTag("EnergyShield") == null) //adds shield, can only have one
		{
			StartCoroutine(getPowerupText("ENERGY SHIELD"));
			Instantiate(energyShield, ship.transform.position, ship.transform.rotation);
			// The new shield is found by its tag so it can be parented and follow the ship.
			GameObject.FindGameObjectWithTag("EnergyShield").transform.parent = ship.transform; //attach to player
		}

		// All pending text coroutines write to the same field. The newest text is shown, and the
		// first one to finish clears it.
		if (shield && rapidfire && tripleshot && life) //because mega mode
		{
			StartCoroutine(getPowerupText("MEGA MODE"));
		}
	}

	public IEnumerator getPowerupText(string powerup) //updates and deletes the powerup text
	{
		powerupText.text = powerup;
		yield return new WaitForSeconds(2.5f);
		powerupText.text = string.Empty;
	}

	public IEnumerator timedTripleShot() //resets tripleshot after 7.5s
	{
		yield return new WaitForSeconds(7.5f);
		moveControls.tripleShotActive = false;
	}

	public IEnumerator timedRapidFire() //resets rapidfire after 7.5s
	{
		yield return new WaitForSeconds(7.5f);
		moveControls.fireRate = 0.3f;
	}

	/// <summary>
	/// SetScoreScript reads these two keys when the leaderboard scene starts.
	/// </summary>
	public void setScores() //save scores in PlayerPrefs to transfer to LeaderboardScene
	{
		PlayerPrefs.SetInt("runScore", score); //save score
		PlayerPrefs.SetInt("runWave", waveCounter); //save wave number
		}
}
