// The start: registers the three scenes, loads TitleScene and runs frames on typed commands.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Every line the host prints goes through this writer, including the scene and text lines
	/// hooked up in the static constructor.
	/// </summary>
	public static TextWriter output = Console.Out;
	/// <summary>
	/// Numbers are printed and parsed with the invariant culture, so a decimal always uses a dot,
	/// whatever the machine's locale.
	/// </summary>
	static readonly CultureInfo invariant = CultureInfo.InvariantCulture;

	static Program()
	{
		// The scenes are registered before Start runs, because Engine.Load looks the scene name up
		// in SceneManager.scenes.
		Scenes.Register();
		SceneManager.sceneLoaded += name => output.WriteLine("scene " + name);
		// Text.changed fires only when a text's value actually changes, so each printed line is a
		// real change, stamped with the game time to two decimals.
		Text.changed += t => output.WriteLine("t=" + Time.time.ToString("0.00", invariant) + " " + t.name + ": " + t.text);
	}

	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Command(line);
		}
	}

	// the same seed each run, so the same input gives the same output
	public static void Start()
	{
		UnityEngine.Random.InitState(1);
		Engine.Reset();
		Engine.Load("TitleScene");
	}

	public static void Command(string line)
	{
		// A command is either a comment starting with #, "show", "set object Component.field
		// value", or a frame count followed by the names of the keys to hold.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
		{
			return;
		}
		if (words.Length == 1 && words[0] == "show")
		{
			foreach (var go in Engine.Live())
			{
				var r = go.GetComponent<Renderer>();
				// Each live object prints its name, tag, x and z to one decimal, and " hidden"
				// when it has a disabled Renderer, e.g. "Player [Player] 14.0 5.0".
				output.WriteLine(string.Format(invariant, "{0} [{1}] {2:0.0} {3:0.0}{4}", go.name, go.tag, go.transform.position.x, go.transform.position.z, r != null && !r.enabled ? " hidden" : ""));
			}
		}
		else if (words.Length == 4 && words[0] == "set" && Set(words[1], words[2], words[3]))
		{
		}
		else if (int.TryParse(words[0], out int frames) && words.Skip(1).All(k => Enum.GetNames<KeyCode>().Contains(k)))
		{
			// The keys stay held for all of the frames, so "10 Space" makes GetKeyDown true only
			// on the first of the ten.
			KeyCode[] keys = words.Skip(1).Select(Enum.Parse<KeyCode>).ToArray();
			// A count of zero or less runs no frame and prints nothing.
			for (int i = 0; i < frames; i++)
			{
				Engine.Frame(keys);
			}
		}
		else
		{
			output.WriteLine("can't read: " + line);
		}
	}

	// a public int, float or bool field of a live object's component, as the inspector would
	static bool Set(string objectName, string field, string value)
	{
		// The field must be written as exactly one component type name and one field name joined
		// by a dot. The object is the first live one with that name, and only public instance
		// fields are found.
		string[] parts = field.Split('.');
		var component = parts.Length == 2 ? GameObject.Find(objectName)?.GetComponent(parts[0]) : null;
		var f = component?.GetType().GetField(parts[1]);
		object parsed = null;
		if (f?.FieldType == typeof(int) && int.TryParse(value, out int i))
		{
			parsed = i;
		}
		else if (f?.FieldType == typeof(float) && float.TryParse(value, NumberStyles.Float, invariant, out float x))
		{
			parsed = x;
		}
		else if (f?.FieldType == typeof(bool) && bool.TryParse(value, out bool b))
		{
			parsed = b;
		}
		// Parsing fails when the object, component or field is missing, the field is not an int,
		// float or bool, or the value does not parse. Then Command prints "can't read".
		if (parsed == null)
		{
			return false;
		}
		f.SetValue(component, parsed);
		return true;
	}
}
