using UnityEngine;
using UnityEngine.UI;

public class PremadeScoreScript : MonoBehaviour
{

	public Text pos;
	public Text name;
	public Text score;
	public Text wave;

	public int scoreNumber;
	private int waveNumber;
	public int posNumber;

	public GameObject playerScore;

	void Start()
	{
		// This row is hidden when the new run's score takes its position; SetScoreScript's row is
		// shown there instead. This relies on SetScoreScript.Awake having already set posNumber
		// and shifted the entries.
		if (playerScore.GetComponent<SetScoreScript>().posNumber == posNumber) //if this textfield is supposed to write the current runs score
		{
			gameObject.SetActive(false); //disable this text field
		}
		// Only a positive stored score counts as data. Missing keys read as 0.
		if (PlayerPrefs.GetInt("score" + posNumber) > 0)   //if theres data present, show it
		{
			score.text = PlayerPrefs.GetInt("score" + posNumber).ToString();
			wave.text = PlayerPrefs.GetInt("wave" + posNumber).ToString();
			name.text = PlayerPrefs.GetString("name" + posNumber);
			pos.text = posNumber.ToString();

		}   //if theres no saved score, show emtpy
		else
		{
			score.text = "0";
			wave.text = "1";
			name.text = "AAA";
			pos.text = posNumber.ToString();
		}
	}

	void Update()
	{

	}
}
