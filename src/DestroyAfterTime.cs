using UnityEngine;

public class DestroyAfterTime : MonoBehaviour
{
	public float timer = 0.8f;

    void Start() // Destroys object after a specific time
    {
		// Scheduled once at Start, with a default of 0.8 s.
		Destroy(gameObject, timer);
	}
}
