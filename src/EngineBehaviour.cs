using UnityEngine;

public class EngineBehaviour : MonoBehaviour
{
	public GameObject ship;
	public MovementControls moveControls;
	// Script for enabling the outgoing particle system when a button to boost is pressed
	void Start() // Get the MovementControl component from reference
	{
		moveControls = ship.GetComponent<MovementControls>();
	}

	void FixedUpdate() // Fixed to the same rate as instantanious button presses
	{
		// Requires MovementControls on ship, because particles follow its moving flag every
		// physics tick.
		if (moveControls.moving)
		{
			GetComponent<ParticleSystem>().Play();
		}
		else
		{
			GetComponent<ParticleSystem>().Stop();
		}
	}
}
