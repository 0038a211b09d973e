using UnityEngine;
using System.Collections;

public class MovementControls : MonoBehaviour
{

	public bool moving;
	public GameObject shot;
	public Transform shotSpawn;
	public Transform shotSpawn2;
	public Transform shotSpawn3;
	public GameObject player;
	private float nextFire;
	public float fireRate = 0.3f;

	private float nextBomb;
	public float blinkDuration;
	private float blinkSpeed = 0.1f;
	public bool invincible;
	public bool tripleShotActive;
	public bool rapidFireActive;
	public GameObject megaBomb;
	public int megaBombAmmo = 1;
	public bool paused;
	public GameObject bombCounter;
	public GameObject gc;
	public GameController gameController;
	public Coroutine protection; //the running SpawnProtection, stopped when a new one starts

	/// <summary>
	/// Every new ship starts with spawn protection. Without a GameController, no setup is done.
	/// </summary>
	void Awake()
	{
		//note: no error check for gc finding, as it should never occur
		if (GameObject.Find("GameController") == null)
		{
			return;
		}
		gc = GameObject.Find("GameController");
		gameController = gc.GetComponent<GameController>();

		invincible = true;
		blinkDuration = 0.0f;
		fireRate = 0.3f;
		tripleShotActive = false;
		protection = StartCoroutine(SpawnProtection());
	}

	void Update()
	{

		// Pausing is blocked once the game is over. At timeScale 0, FixedUpdate stops, so movement
		// halts too.
		if (Input.GetKeyDown(KeyCode.Escape) && gameController.gameIsOver == false) //if escape key pressed
		{
			if (paused == false)   //if game is not already paused
			{
				Time.timeScale = 0f; //pause the game
				gameController.gameOver.text = "PAUSED"; //show "PAUSED" in text field (originally meant for gameOver)
				paused = true; //prevent ship control during pause
			}
			else
			{
				Time.timeScale = 1f; //resume game
				gameController.gameOver.text = string.Empty; //hide text again
				paused = false; //allow control again
			}
		}


		if (paused == false) //other controls are only usable if game is not paused
		{
			// With fireRate 0.3 this allows about 3 shots per second; rapid fire at 0.15 allows
			// about 6.
			if (Input.GetKey(KeyCode.Space) && Time.time > nextFire)
			{
				if (tripleShotActive == true)
				{
					nextFire = Time.time + fireRate;
					Instantiate(shot, shotSpawn.position, shotSpawn.rotation);
					Instantiate(shot, shotSpawn2.position, shotSpawn2.rotation);
					Instantiate(shot, shotSpawn3.position, shotSpawn3.rotation);
					GetComponent<AudioSource>().Play();
				}
				else
				{
					nextFire = Time.time + fireRate;
					Instantiate(shot, shotSpawn.position, shotSpawn.rotation);
					GetComponent<AudioSource>().Play();
				}
			}
			// A bomb needs at least one ammo and has a 2.5 s cooldown.
			if (Input.GetKeyDown(KeyCode.LeftShift) && (megaBombAmmo >= 1) && Time.time > nextBomb)
			{
				nextBomb = Time.time + 2.5f;
				MegaBombExplosion();
				megaBombAmmo -= 1;
				bombCounter.GetComponent<LifeCounter>().UpdateCounter(megaBombAmmo); //trigger counter update
			}
		} //paused==false ends

	}

	void FixedUpdate() //Movement
	{
		if (Input.GetKey(KeyCode.UpArrow))
		{
			// Inside FixedUpdate, Time.deltaTime returns the fixed timestep.
			GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * Time.deltaTime * 50);
			moving = true; //for enginefire
		}
		else
		{
			moving = false;
		}
		if (Input.GetKey(KeyCode.LeftArrow))
		{
			// Turns at 300 degrees per second.
			this.transform.Rotate(Vector3.down * 300 * Time.deltaTime);
		}

		if (Input.GetKey(KeyCode.RightArrow))
		{
			this.transform.Rotate(Vector3.up * 300 * Time.deltaTime);
		}
	}

	/// <summary>
	/// Each pass takes 2 × blinkSpeed = 0.2 s and adds 0.1. The loop exits after 8 passes (0.8 ≥
	/// 0.75), about 1.6 s, with the renderer left on. Callers must reset invincible and
	/// blinkDuration before starting it.
	/// </summary>
	public IEnumerator SpawnProtection() //Handles spawnprotection
	{
		while (invincible)
		{
			gameObject.GetComponent<MeshRenderer>().enabled = false;
			yield return new WaitForSeconds(blinkSpeed);
			gameObject.GetComponent<MeshRenderer>().enabled = true;
			yield return new WaitForSeconds(blinkSpeed);

			blinkDuration += 0.1f;

			if (blinkDuration >= 0.75f)
			{
				invincible = false;
			}
		}
	}

	public void MegaBombExplosion()
	{
		Instantiate(megaBomb, this.gameObject.transform.position, this.gameObject.transform.rotation);
		//set back to regular behaviour after spawning megabomb
		invincible = true;
		blinkDuration = 0.0f;
		if (protection != null) StopCoroutine(protection); //restarts a running spawnprotection
		protection = StartCoroutine(SpawnProtection()); //spawnprotection per bomb
	}

	public void AddBombAmmo()
	{
		// Ammo is capped at 3 to match the three counter sprites.
		if (megaBombAmmo < 3)
		{
			megaBombAmmo += 1;
			bombCounter.GetComponent<LifeCounter>().UpdateCounter(megaBombAmmo); //trigger counter update
		}
	}
}
