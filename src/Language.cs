using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The game's texts, read once from the TextAsset Resources/Strings: one "KEY=text" a line, the key
/// up to the first '='; "\n" in a text stands for a line break. A key with no text returns itself.
/// </summary>
public class Language
{
	/// <summary>
	/// The culture the texts are written for; StatMenu formats its numbers with it.
	/// </summary>
	public static readonly CultureInfo AppCulture = new CultureInfo("en-US");

	static Dictionary<string, string> texts;

	public static string Get(string key)
	{
		if (texts == null)
		{
			Load();
		}
		string text;
		if (texts.TryGetValue(key, out text))
		{
			return text;
		}
		return key;
	}

	static void Load()
	{
		texts = new Dictionary<string, string>();
		TextAsset asset = Resources.Load("Strings") as TextAsset;
		foreach (string line in asset.text.Split('\n'))
		{
			int separator = line.IndexOf('=');
			if (separator > 0)
			{
				texts[line.Substring(0, separator)] = line.Substring(separator + 1).TrimEnd('\r').Replace("\\n", "\n");
			}
		}
	}
}
