using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossBehaviour : MonoBehaviour
{
	public bool boss1 = true; // Set if boss is boss1 or boss2
	public GameObject shot;
	public Transform shotSpawn1;
	public Transform shotSpawn1Angle1;
	public Transform shotSpawn1Angle2;
	public Transform shotSpawn1Angle3;
	public Transform shotSpawn2;
	public Transform shotSpawn2Angle1;
	public Transform shotSpawn2Angle2;
	public Transform shotSpawn2Angle3;
	public bool firing; // If boss is able to fire
	public bool startFiring = true; // If boss should start firing
	public bool movingUp; // If boss is moving up or down, used for boss2
	public int loops;
	public bool inposition;
	public GameObject otherBoss;
	public float boss2Speed = 0.05f; // Speed of boss2's movement
	public GameObject bigLaser;
	public bool firingLaser; // If boss should fire laser
	public bool stopFiring; // If boss should stop firing
	public bool fireLaserOnce = true;// Used to ensure boss doesn't continously fire laser
	private Coroutine waitUpRoutine; // The pending WaitUp, so it can be stopped

	void Start ()
	{
        if (!boss1) // If the boss is boss2, save reference to the other boss
        {
			// Unity names the two spawned instances with "(Clone)". If the partner isn't in the
			// scene yet, otherBoss stays null and this boss takes the solo branch below.
			if (transform.gameObject.transform.name == "SecondBoss(Clone)")
			{
				otherBoss = GameObject.Find("SecondBossTwo(Clone)");
			} else
            {
				otherBoss = GameObject.Find("SecondBoss(Clone)");
			}
        }
	}

	/// <summary>
	/// Positions step per physics tick: 0.075 per step is 3.75 units/s at the default 0.02 s step.
	/// </summary>
	void FixedUpdate ()
	{
		// If game is not paused
		if (GameObject.FindGameObjectWithTag("Player") != null && !GameObject.FindGameObjectWithTag("Player").GetComponent<MovementControls>().paused)
		{
            if (boss1) // If the boss is boss1
            {
				if (transform.position.z > 12.5f) // Move boss1 closer to the minigun
				{
					transform.position -= new Vector3(0, 0, 0.075f);
				} else if (startFiring) // Once at the minigun, fire
				{
					firing = true;
					startFiring = false;
					StartCoroutine(FirePattern());
				}
			} else // If the boss is boss2
			{
				// Boss2 slides in from either side until x is between 3 and 24.
				if  (transform.position.x < 3) // Move right onto the screen
                {
					transform.position += new Vector3(0.075f, 0, 0);
				} else if (transform.position.x > 24) // Move left onto the screen
				{
					transform.position -= new Vector3(0.075f, 0, 0);
				}
                else if (startFiring) // Fire
				{
					firing = true;
					startFiring = false;
					StartCoroutine(FirePattern());
				}

				// loops < 1 allows one z 15 to 5 to 15 sweep, then the boss holds still until
				// loops is reset.
				if (!startFiring && !gameObject.GetComponent<BossHealth>().dead && loops < 1) // Continue before switching to laser attack
				{
					// Move up and down
					if (transform.position.z > 5 && !movingUp) // If going down
					{
						transform.position -= new Vector3(0, 0, boss2Speed);
						if (transform.position.z <= 5) // Once boss is at lower point
						{
							movingUp = true;
						}
					}
					else if (transform.position.z < 15 && movingUp) // If going up
					{

						transform.position += new Vector3(0, 0, boss2Speed);
						if (transform.position.z >= 15) // Once boss is at higher point
						{
							movingUp = false;
							// Increase loop counter
							loops++;
						}
					}
				}

				// 8 - Fire laser
				if (otherBoss != null && !otherBoss.GetComponent<BossHealth>().dead && !gameObject.GetComponent<BossHealth>().dead) // If this boss is alive, and the other is alive
                {
					// Each time both bosses finish a sweep, the laser state flips. It turns on
					// first, then turns off after the next sweep.
					if (loops == 1 && otherBoss.GetComponent<BossBehaviour>().loops == 1) // If both bosses complete a loop, start firing the laser
					{
						if (!firingLaser)
						{
							// Clearing firing also stops the BossLaserScript and BossTurretScript
							// guns, which read it.
							firing = false;
							if (transform.gameObject.transform.name == "SecondBoss(Clone)")
							{
								bigLaser.SetActive(true); // Only show the laser on secondBoss(Clone), furthest from the player
							}
							firingLaser = true;
							stopFiring = false;
						}
						else
						{
							firing = true;
							if (transform.gameObject.transform.name == "SecondBoss(Clone)")
							{
								bigLaser.SetActive(false);
							}
							firingLaser = false;
							stopFiring = true;
						}
					}

					// If both bosses have completed a laser attack, reset to the loop movement pattern
					if (stopFiring && otherBoss.GetComponent<BossBehaviour>().stopFiring &&  !fireLaserOnce)
                    {
						// Only SecondBoss restarts at once. Its partner restarts after the
						// four-second WaitUp delay.
						if (transform.gameObject.transform.name == "SecondBoss(Clone)")
						{
							boss2Speed = 0.05f;
							loops = 0;
							fireLaserOnce = true;
						}
                        else if (waitUpRoutine == null)
							waitUpRoutine = StartCoroutine(WaitUp()); // Wait to increase speed after laser
					}

					// If the boss is firing, and the other boss is firing, reset loops
					if (firingLaser && otherBoss.GetComponent<BossBehaviour>().firingLaser && fireLaserOnce)
					{
						// Both lasers are on: reset the count so the laser lasts one sweep at the
						// faster 0.1 per tick.
						loops = 0; // Fire laser attack again
						boss2Speed = 0.1f;
						fireLaserOnce = false;
						if (waitUpRoutine != null) StopCoroutine(waitUpRoutine);
						waitUpRoutine = null;
					}

				} else if (!gameObject.GetComponent<BossHealth>().dead)  // If the other boss is dead and this boss is not, start the laser attack alone
                {
					// This runs every tick once the partner is dead or missing. It gives faster
					// movement, guns every 0.5 s, and no big laser.
					boss2Speed = 0.15f;
					// Children 0 and 1 must carry BossLaserScript, so their order in the hierarchy
					// matters.
					transform.GetChild(0).GetComponent<BossLaserScript>().fireRate = 0.5f;
					transform.GetChild(1).GetComponent<BossLaserScript>().fireRate = 0.5f;
					loops = 0;
					firing = true;
					firingLaser = false;
					if (waitUpRoutine != null) StopCoroutine(waitUpRoutine);
					waitUpRoutine = null;
					if (transform.gameObject.transform.name == "SecondBoss(Clone)")
					{
						bigLaser.SetActive(false); // Hide the big laser when attacking alone
					}

				}
			}
		}
	}

	/// <summary>
	/// Four seconds later this restores normal speed and starts a new sweep cycle.
	/// </summary>
	public IEnumerator WaitUp() // Boss will wait before increasing speed to make it easier to dodge the laser attacks
    {
		yield return new WaitForSeconds(4f);
		boss2Speed = 0.05f;
		loops = 0;
		fireLaserOnce = true;
		waitUpRoutine = null;
	}
	

	/// <summary>
	/// Only boss1 fires volleys here. Boss2 leaves at once because its shots come from its child
	/// guns.
	/// </summary>
	public IEnumerator FirePattern() // Attack Patterns
	{
		while (firing)
		{
			if (boss1) // boss1
			{
				// 5 - Slight Reset
				yield return new WaitForSeconds(1f);
				// firing is checked again after the wait, so a boss that dies during the pause
				// fires no final volley.
				if (firing)
				{
					// Mid-Sized Attack
					Instantiate(shot, shotSpawn1Angle1.position, shotSpawn1Angle1.rotation);
					Instantiate(shot, shotSpawn1.position, shotSpawn1.rotation);
					Instantiate(shot, shotSpawn1Angle2.position, shotSpawn1Angle2.rotation);
					Instantiate(shot, shotSpawn2Angle1.position, shotSpawn2Angle1.rotation);
					Instantiate(shot, shotSpawn1Angle3.position, shotSpawn1Angle3.rotation);
					Instantiate(shot, shotSpawn2.position, shotSpawn2.rotation);
					Instantiate(shot, shotSpawn2Angle2.position, shotSpawn2Angle2.rotation);
					Instantiate(shot, shotSpawn2Angle3.position, shotSpawn2Angle3.rotation);

					GetComponent<AudioSource>().Play();
				}
			}
			else
			{
				break;
			}
		}
	}
}
