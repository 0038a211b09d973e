using UnityEngine;

public class PickupScript : MonoBehaviour
{
	public GameObject gc;
	public GameController gameController;
	public bool life;
	public bool tripleshot;
	public bool rapidfire;
	public bool shield;

	void Start()
	{
		//note: no error check for gc finding, as it should never occur
		if (GameObject.Find("GameController") == null)
		{
			return;
		}
		gc = GameObject.Find("GameController");
		gameController = gc.GetComponent<GameController>();
	}


	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player") //if the collider is the player
		{
			// This object is destroyed right after, so it could not finish playing its own sound.
			gameController.GetComponent<AudioSource>().Play(); //play sound in GameController, because destroyed gameobject canot play own sound
			// The flags set on this pickup decide which effects getPowerup applies.
			gameController.getPowerup(life, tripleshot, rapidfire, shield);
			Destroy(gameObject); //destroy self
		}
		else
		{
			return; //if it is not the player it returns and the destination can still collide
		}
	}
}
