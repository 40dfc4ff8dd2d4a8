using System;
using System.IO;
using Xunit;

// The game's state is static, as on the engine: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the host as the player does: starts it with a prefs file of its own and types commands.
/// Each call answers what the host printed meanwhile.
/// </summary>
static class Player
{
	public static string PrefsFile;

	/// <summary>Starts the host anew on a new, empty prefs file.</summary>
	public static string Start(params string[] options)
	{
		PrefsFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
		return Restart(options);
	}

	/// <summary>Starts the host again on the same prefs file, as a second start of the game.</summary>
	public static string Restart(params string[] options)
	{
		Billing.Clear();
		var args = new string[options.Length + 4];
		args[0] = "--prefs"; args[1] = PrefsFile; args[2] = "--seed"; args[3] = "1";
		options.CopyTo(args, 4);
		return Printed(() => Program.Start(args));
	}

	public static string Type(params string[] commands)
	{
		return Printed(() => { foreach (var command in commands) Program.Execute(command); });
	}

	static string Printed(Action action)
	{
		var before = Console.Out;
		var printed = new StringWriter();
		Console.SetOut(printed);
		try { action(); }
		finally { Console.SetOut(before); }
		return printed.ToString();
	}
}
