/*
 * Shows a count from 0 to 3 by turning on the MeshRenderer of the first that many of three objects
 * and turning off the rest; both lives and bomb ammo are drawn this way.
 */
using UnityEngine;
using UnityEngine.UI;

public class LifeCounter : MonoBehaviour
{
	public GameObject life1;  //life1
	public GameObject life2;  //life2
	public GameObject life3;  //life3

	public void UpdateCounter(int newValue)  //displays the sprites for the new value
	{
		// A value outside 0 to 3 matches no case, so every renderer keeps its previous state.
		switch (newValue)
		{
			case 3:
				life1.GetComponent<MeshRenderer>().enabled = true;
				life2.GetComponent<MeshRenderer>().enabled = true;
				life3.GetComponent<MeshRenderer>().enabled = true;
				break;
			case 2:
				life1.GetComponent<MeshRenderer>().enabled = true;
				life2.GetComponent<MeshRenderer>().enabled = true;
				life3.GetComponent<MeshRenderer>().enabled = false;
				break;
			case 1:
				life1.GetComponent<MeshRenderer>().enabled = true;
				life2.GetComponent<MeshRenderer>().enabled = false;
				life3.GetComponent<MeshRenderer>().enabled = false;
				break;
			case 0:
				life1.GetComponent<MeshRenderer>().enabled = false;
				life2.GetComponent<MeshRenderer>().enabled = false;
				life3.GetComponent<MeshRenderer>().enabled = false;
				break;
		}
	}
}
