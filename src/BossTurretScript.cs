/*
 * While the boss fires, the turret sweeps its yaw back and forth and spawns a shot every fireRate
 * seconds.
 */
using UnityEngine;

public class BossTurretScript : MonoBehaviour
{
	public GameObject shot;
	private float nextFire;
	public GameObject boss;
	public float fireRate = 0.2f;
	public BossBehaviour bossAI;
    void Start()
    {
		bossAI = boss.GetComponent<BossBehaviour>();
    }

    void Update()
    {

		if (bossAI.firing) // Shoot bullets with a somewhat varrying angle
        {
			// Yaw swings between -270 and -90 degrees, centred on -180, as the sine goes from -1
			// to 1.
			transform.rotation = Quaternion.Euler(0.0f, Mathf.Sin(Time.time) * 90 - 180, 0.0f);
			if (Time.time > nextFire)
			{
				nextFire = Time.time + fireRate;
				Instantiate(shot, transform.position, transform.rotation);
				GetComponent<AudioSource>().Play();
			}
		}

    }
}
