// The host: starts the game on a data folder, loads title, runs one second of frames, then reads
// commands from standard input, one a line, running one frame after each.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length != 1)
		{
			Console.Error.WriteLine("usage: dotnet run --project example -- DATA_FOLDER");
			return 2;
		}

		Engine.Start(args[0]);
		Engine.Wait(1f);

		string line;
		while (!Engine.Quitted && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) { continue; }
			Console.WriteLine("> " + line.Trim());
			switch (words[0])
			{
			case "click":
				Engine.Click(words[1], words.Length > 2 ? (object)int.Parse(words[2]) : null);
				break;
			case "tap":
				Engine.Tap(words[1]);
				break;
			case "key":
				Engine.Key(Enum.Parse<KeyCode>(words[1]));
				break;
			case "type":
				GameObject.Find(words[1]).GetComponent<UnityEngine.UI.InputField>().text = words.Length > 2 ? words[2] : "";
				break;
			case "wait":
				Engine.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
				break;
			case "show":
				foreach (string shown in Engine.Show()) { Console.WriteLine(shown); }
				break;
			default:
				Console.WriteLine("unknown command: " + words[0]);
				continue;
			}
			Engine.Frame();
		}
		return 0;
	}
}
