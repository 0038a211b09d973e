// Each test starts the game as the host does, with PlayerPrefs in a temporary file, and types commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play : IDisposable
{
	protected StringWriter log = new StringWriter();
	string prefs = Path.GetTempFileName();

	public Play()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
		Program.output = log;
		Program.Start();
	}

	public void Dispose()
	{
		File.Delete(prefs);
	}

	protected static void Run(params string[] commands)
	{
		foreach (var c in commands)
		{
			Program.Command(c);
		}
	}

	protected static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	protected static string Text(string name)
	{
		return Find(name).GetComponent<Text>().text;
	}

	protected static int Count(string tag)
	{
		return GameObject.FindGameObjectsWithTag(tag).Length;
	}

	protected static int Named(string name)
	{
		return Engine.Live().Count(g => g.name == name);
	}

	protected static GameController Controller { get { return Find("GameController").GetComponent<GameController>(); } }
	protected static GameObject Ship { get { return GameObject.FindGameObjectWithTag("Player"); } }
	protected static MovementControls Controls { get { return Ship.GetComponent<MovementControls>(); } }

	// the game from the title, its first frame run
	protected static void Game()
	{
		Run("1 Space", "1");
	}

	protected static GameObject Put(GameObject prefab, float x, float z, float yaw = 0)
	{
		return Object.Instantiate(prefab, new Vector3(x, 0, z), Quaternion.Euler(0, yaw, 0));
	}

	// removes every hazard without a score; the next wave comes on the frame after
	protected static void Clear()
	{
		for (int i = 0; i < 2; i++)
		{
			foreach (var go in Engine.Live().Where(g => g.tag == "Asteroid" || g.tag == "Enemy" || g.name.Contains("Boss(") || g.name.Contains("BossTwo(")).ToList())
			{
				Object.Destroy(go);
			}
			Run("1");
		}
	}

	// an asteroid on the unprotected ship
	protected static void Hit()
	{
		Controls.invincible = false;
		Put(Controller.hazard, Ship.transform.position.x, Ship.transform.position.z);
		Run("2");
	}
}
