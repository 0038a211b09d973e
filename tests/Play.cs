// Each test starts the game as the host does, with PlayerPrefs in a temporary file, and types commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play
{
	protected StringWriter log = new StringWriter();

	public Play()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.GetTempFileName());
		Program.output = log;
		Program.Start();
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
}
