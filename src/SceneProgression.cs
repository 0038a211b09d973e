using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneProgression : MonoBehaviour
{

	public bool blinkText = true;   //if "PRESS SPACE" starts blinking
	public string nextSceneName = "GameScene"; //standard scene, can be changed in unity

	void Start()
	{
		// One blink cycle takes 1.6 s.
		StartCoroutine(FlashText());
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Space))
		{
			// Blinking is stopped and the text set visible before loading, so the text is never
			// blank during the switch.
			blinkText = false; //stop blinking  
			GetComponent<Text>().text = "PRESS SPACE"; //make sure text is present
			Application.LoadLevel(nextSceneName); //go to next scene
		}
	}
	public IEnumerator FlashText() //blinking space button
	{
		while (blinkText)
		{
			GetComponent<Text>().text = "PRESS SPACE";
			yield return new WaitForSeconds(0.8f);
			GetComponent<Text>().text = " ";
			yield return new WaitForSeconds(0.8f);
		}
	}
}
