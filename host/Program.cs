/*
 * Drives the game from text lines. Main calls Start once to reset the engine, apply options, start
 * the Google Play hooks, register the scenes and load Intro. It then passes each input line to
 * Execute until that returns false or input ends. Commands either set input state (keys, touches,
 * tilt, network) and advance time with run, or act on scene objects by name: click calls a method
 * by reflection, while screen and inspect print what is active.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine player's part. It registers the scenes, loads Intro, then reads the
/// player's commands from standard input, one a line, until quit or the end of input.
/// </summary>
public static class Program
{
	/// <summary>
	/// Private handlers are included so click reaches non-public On Click methods. Static methods
	/// are not searched.
	/// </summary>
	const BindingFlags AnyMethod = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	public static void Main(string[] args)
	{
		Start(args);
		string line;
		while ((line = Console.ReadLine()) != null && Execute(line)) { }
	}

	/// <summary>Options: --prefs FILE, --seed N, --link URL, --deferred-link URL.</summary>
	public static void Start(string[] args)
	{
		Engine.Reset();
		Facebook.Unity.FB.HostAppLink = Facebook.Unity.FB.HostDeferredAppLink = "";
		// Options are read in name and value pairs, and a trailing name with no value is skipped.
		// For "--seed 7 --prefs p", i takes 0 then 2. Unknown names are skipped together with
		// their value.
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--prefs") Engine.PrefsPath = args[i + 1];
			else if (args[i] == "--seed") UnityEngine.Random.InitState(int.Parse(args[i + 1]));
			else if (args[i] == "--link") Facebook.Unity.FB.HostAppLink = args[i + 1];
			else if (args[i] == "--deferred-link") Facebook.Unity.FB.HostDeferredAppLink = args[i + 1];
		}
		GooglePlayConnection.HostStart();
		// Every BonusList item's achievement ID is handed over, one per item.
		GooglePlayManager.HostStart(BonusList.Items.Values.Select(b => b.achievementID));
		Scenes.RegisterAll();
		// Scenes must be registered before Intro can be loaded by name.
		Engine.LoadScene("Intro");
	}

	/// <summary>Carries out one command line; answers false on quit.</summary>
	public static bool Execute(string line)
	{
		// Runs of spaces collapse, and a blank line does nothing while keeping the loop going.
		var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		try
		{
			switch (words[0])
			{
				case "quit": return false;
				// Numbers are parsed with the invariant culture, so "2.5" reads the same under any
				// locale.
				case "run": Engine.Run(Number(words[1])); break;
				case "click": Click(words[1], words[2], words.Length > 3 ? words[3] : null); break;
				// Any word other than "down" releases the key. KeyCode names must match in case,
				// while touch phases ignore case.
				case "key": Engine.SetKey(Enum.Parse<KeyCode>(words[1]), words[2] == "down"); break;
				case "touch":
					Engine.SetTouch(int.Parse(words[1]), new Vector2(Number(words[2]), Number(words[3])),
						Enum.Parse<TouchPhase>(words[4], true));
					break;
				// Tilt sets only the x axis; y and z are always 0.
				case "tilt": Engine.SetAcceleration(new Vector3(Number(words[1]), 0, 0)); break;
				case "net":
					// Any word other than "on" makes the network unreachable.
					Engine.SetReachability(words[1] == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork
						: NetworkReachability.NotReachable);
					break;
				case "answer": AndroidRateUsPopUp.Answer(Enum.Parse<AndroidDialogResult>(words[1])); break;
				case "screen": Screen(); break;
				case "inspect": Inspect(words[1]); break;
				default: Console.WriteLine("unknown command: " + words[0]); break;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
		{
			Console.WriteLine("cannot read: " + line);
		}
		return true;
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static GameObject Active(string name)
	{
		// The first active object in AllObjects order wins when several share a name.
		var found = Engine.AllObjects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		if (found == null) Console.WriteLine("no active object " + name);
		return found;
	}

	/// <summary>Presses the button whose On Click calls METHOD on a script of the active object.</summary>
	static void Click(string objectName, string method, string argument)
	{
		var target = Active(objectName);
		if (target == null) return;
		foreach (var script in target.GetComponents<MonoBehaviour>())
		{
			var call = script.GetType().GetMethods(AnyMethod)
				.FirstOrDefault(m => m.Name == method && m.GetParameters().Length == (argument == null ? 0 : 1));
			if (call == null) continue;
			object[] values = argument == null ? null
				: new[] { Convert.ChangeType(argument, call.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
			try
			{
				call.Invoke(script, values);
			}
			catch (TargetInvocationException e)
			{
				// An exception thrown by the handler is printed rather than rethrown, so the
				// command loop continues.
				Console.WriteLine(e.InnerException);
			}
			return;
		}
		// This line is reached only when no script on the object had a matching method.
		Console.WriteLine("no method " + method + " on " + objectName);
	}

	/// <summary>Prints each active UI object with its text, tick, texture, gauge angle or bar width.</summary>
	static void Screen()
	{
		foreach (var go in Engine.AllObjects.Where(o => o.activeInHierarchy && o.transform is RectTransform))
		{
			var shown = new StringBuilder();
			var text = go.GetComponent<Text>();
			if (text != null && text.enabled) shown.Append(" \"" + text.text + "\"");
			var toggle = go.GetComponent<Toggle>();
			if (toggle != null) shown.Append(toggle.isOn ? " [x]" : " [ ]");
			var image = go.GetComponent<RawImage>();
			if (image != null && image.texture != null) shown.Append(" texture " + image.texture.name);
			// eulerAngles.z lies in 0..360, so a needle turned by -30 prints as 330, with at most
			// one decimal.
			float angle = go.transform.eulerAngles.z;
			if (angle != 0) shown.Append(" angle " + angle.ToString("0.#", CultureInfo.InvariantCulture));
			if (go.GetComponent<UITargetWidth>() != null)
				shown.Append(" width " + ((RectTransform)go.transform).rect.width.ToString("0.#", CultureInfo.InvariantCulture));
			// Objects with nothing to show are left out of the listing.
			if (shown.Length > 0) Console.WriteLine(go.name + ":" + shown);
		}
	}

	/// <summary>Prints the object's position and the public fields of its scripts.</summary>
	static void Inspect(string objectName)
	{
		var target = Active(objectName);
		if (target == null) return;
		Console.WriteLine(objectName + " at " + target.transform.position);
		foreach (var script in target.GetComponents<MonoBehaviour>())
		{
			Console.WriteLine("  " + script.GetType().Name);
			// Only public instance fields are listed; properties and private fields are not.
			foreach (var field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				Console.WriteLine("    " + field.Name + " = " + Describe(field.GetValue(script)));
		}
	}

	static string Describe(object value)
	{
		// A destroyed engine object compares equal to null through the engine's == operator, so it
		// prints as "null".
		if (value is UnityEngine.Object unityObject) return unityObject == null ? "null" : unityObject.name;
		return value == null ? "null" : Convert.ToString(value, CultureInfo.InvariantCulture);
	}
}
