using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's world is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game on a new data folder, as the host does, and keeps what it prints.</summary>
public abstract class Harness : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();
	protected readonly string folder = Path.Combine(Path.GetTempPath(), "janken-test-" + Guid.NewGuid().ToString("N"));

	protected Harness()
	{
		Console.SetOut(output);
		Engine.Start(folder);
		Engine.Wait(1f);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Directory.Delete(folder, true);
	}

	protected static DataBaseManager Db { get { return DataBaseManager.Instance; } }

	/// <summary>What was printed since the last call.</summary>
	protected string Log()
	{
		string s = output.ToString();
		output.GetStringBuilder().Clear();
		return s;
	}

	protected static void Load(string scene, float seconds = 1f)
	{
		Application.LoadLevel(scene);
		Engine.Frame();
		Engine.Wait(seconds);
	}

	protected static void Click(string handler, object value = null)
	{
		Engine.Click(handler, value);
		Engine.Frame();
	}

	protected static string Text(string name) { return GameObject.Find(name).GetComponent<UnityEngine.UI.Text>().text; }

	protected static string Shown(string name) { return Engine.Show().FirstOrDefault(l => l.StartsWith(name + " ")); }
}
