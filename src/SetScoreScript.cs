using UnityEngine;
using UnityEngine.UI;

public class SetScoreScript : MonoBehaviour
{

	public Text pos;
	public Text name;
	public Text score;
	public Text wave;
	public Text pressSpace;

	private int scoreNumber;
	private int waveNumber;
	public int posNumber;

	public int nextLetter;
	public string fullName = string.Empty;

	public string[] alphabet = new string[] { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };

	/// <summary>
	/// Awake runs before PremadeScoreScript.Start, so the entries are already shifted when the rows
	/// read them.
	/// </summary>
	void Awake()
	{
		scoreNumber = PlayerPrefs.GetInt("runScore");
		waveNumber = PlayerPrefs.GetInt("runWave");

		score.text = scoreNumber.ToString();
		wave.text = waveNumber.ToString();
		name.text = alphabet[nextLetter]; //set initial input name to A

		for (int i = 1; i <= 5; i++) //go through all highscores
		{
			// The comparison is strict, so a tie keeps the older entry ahead. A score of 0 never
			// ranks because missing keys read as 0.
			if (scoreNumber > PlayerPrefs.GetInt("score" + i))   //if scorenumber is higher than a highscore
			{
				posNumber = i;   //this is the position this new highscore gets

				if (i < 5)
				{
					// Copies from the bottom up so each entry is read before it is overwritten.
					// Example: for i = 2 it copies 4 to 5, 3 to 4 and 2 to 3. The old fifth entry
					// is dropped.
					for (int j = 5; j > i; j--)  //move all entries down until the chosen pos
					{
						PlayerPrefs.SetInt("score" + j, PlayerPrefs.GetInt("score" + (j - 1)));
						PlayerPrefs.SetInt("wave" + j, PlayerPrefs.GetInt("wave" + (j - 1)));
						PlayerPrefs.SetString("name" + j, PlayerPrefs.GetString("name" + (j - 1)));
					}
				}
				break; //position found
			}
		}

		// posNumber 0 means the score is not in the top 5.
		if (posNumber == 0)  //if this highscore wasnt high enough for the top 5, skip
		{
			gameObject.SetActive(false);
			pressSpace.gameObject.SetActive(true);
		}

		pos.text = posNumber.ToString(); //for new position display

		// Position 1 gives y = -80 and position 5 gives y = -240.
		gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -40 - (40 * posNumber)); //set y-height of highsore displays respettively
	}

	void Update()
	{

		if (Input.GetKeyDown(KeyCode.Delete)) //reset for all highscores, apparently doesnt work ingame
		{
			PlayerPrefs.DeleteAll();
		}

		// Input runs until the name has three letters.
		if (this.fullName.Length != 3)  //Player input: full name
		{
			name.text = fullName + alphabet[nextLetter]; //name field is constant name + new letter

			if (Input.GetKeyDown(KeyCode.UpArrow)) //go to next letter (upwards in arraypos)
			{
				nextLetter -= 1;
				// Repeat wraps -1 to 25 (Z) and 26 to 0 (A).
				nextLetter = Mathf.RoundToInt(Mathf.Repeat(nextLetter, 26));
				name.text = fullName + alphabet[nextLetter];
			}
			if (Input.GetKeyDown(KeyCode.DownArrow)) //go to last letter (down in in arraypos)
			{
				nextLetter += 1;
				nextLetter = Mathf.RoundToInt(Mathf.Repeat(nextLetter, 26));
				name.text = fullName + alphabet[nextLetter];
			}
			if (Input.GetKeyDown(KeyCode.Space)) //Choose initial and go to next
			{
				fullName += alphabet[nextLetter]; //add new letter to constant name
				name.text = fullName;
				nextLetter = 0;
			}
		}
		else //Done after 3rd name initial
		{
			// From here on the entry is written every frame at posNumber.
			PlayerPrefs.SetString("name" + posNumber, this.fullName); //save score to highsore at posnumber
			PlayerPrefs.SetInt("score" + posNumber, scoreNumber);
			PlayerPrefs.SetInt("wave" + posNumber, waveNumber);

			pressSpace.gameObject.SetActive(true); //tell human to press space
		}

	}
}
