using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

// The engine stand-in is static, so each test plays whole launches of the host example, one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Launches the host example as a player starts the game, types the commands and reads what it prints.</summary>
static class Player
{
	/// <summary>
	/// One launch. prefs: "key=value" pairs, split by spaces, written to a new PlayerPrefs file; with a
	/// file named and prefs null, the file is kept as the last launch left it. Commands are split by ';'.
	/// </summary>
	public static string Play(string commands, string prefs = "Privacy=1", string file = null)
	{
		file ??= Path.Combine(Path.GetTempPath(), "limo-" + Path.GetRandomFileName());
		if (prefs != null) File.WriteAllText(file, prefs.Replace(' ', '\n'));
		ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
		start.ArgumentList.Add(Path.Combine(System.AppContext.BaseDirectory, "LimoHost.dll"));
		start.ArgumentList.Add(file);
		using Process host = Process.Start(start);
		host.StandardInput.Write(commands.Replace(';', '\n'));
		host.StandardInput.Close();
		string output = host.StandardOutput.ReadToEnd();
		host.WaitForExit();
		return output;
	}

	/// <summary>The lines that show printed for the object, in order.</summary>
	public static string[] Shows(string output, string name) => output.Split('\n').Where(l => l.StartsWith(name + ": active")).ToArray();

	public static string Shown(string output, string name) => Shows(output, name).Last();

	/// <summary>The vector that a show line holds after the word, such as "position".</summary>
	public static float[] Vector(string line, string word)
	{
		int from = line.IndexOf(word + " (") + word.Length + 2;
		return line.Substring(from, line.IndexOf(')', from) - from).Split(", ").Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
	}

	public static int Count(string output, string text) => output.Split(text).Length - 1;
}
