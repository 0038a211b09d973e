/*
 * Spawns a shot every fireRate seconds while the boss's firing flag is set; while it is unset, the
 * first shot keeps getting pushed back.
 */
using UnityEngine;

public class BossLaserScript : MonoBehaviour
{
	public GameObject shot;
	private float nextFireTemp;
	public GameObject boss;
	public BossBehaviour bossAI;
	public float fireRate = 1;
	public float nextFire = 0.5f;
    void Start()
    {
		bossAI = boss.GetComponent<BossBehaviour>();
		nextFireTemp = nextFire;
	}

    void Update()
    {
		if (bossAI.firing) // Shoots "lasers, actually a rapid-fire shotgun attack
        {
			if (Time.time > nextFire)
			{
				nextFire = Time.time + fireRate;
				Instantiate(shot, transform.position, transform.rotation);
				GetComponent<AudioSource>().Play();
			}
		}
        else
        {
			// Re-armed on every idle frame, so the first shot comes nextFireTemp seconds (0.5 by
			// default) after firing turns back on.
			nextFire = Time.time + nextFireTemp;
        }
    }
}
