using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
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

	protected static string Shown(string name) { return Engine.Show().FirstOrDefault(l => l.TrimStart().StartsWith(name + " ")); }

	protected static float Bar() { return GameObject.Find("ImageBar").GetComponent<RectTransform>().sizeDelta.x; }

	static readonly string[] hands = { "ImageGu", "ImageTyoki", "ImagePa" };
	static readonly string[] enemies = { "enemy_gu", "enemy_tyoki", "enemy_pa", "enemy_omikuji" };

	/// <summary>The front enemy as the screen shows it: 0 to 2 a hand, 3 a gift, 4 a character.</summary>
	protected static int Front()
	{
		string sprite = Engine.Show().Select(l => Regex.Match(l, @"^\s*Enemy\(Clone\) \(0, (-?[\d.]+)\) sprite=(\S+)"))
			.Where(m => m.Success).OrderBy(m => float.Parse(m.Groups[1].Value)).First().Groups[2].Value;
		int type = Array.IndexOf(enemies, sprite);
		return type < 0 ? 4 : type;
	}

	/// <summary>The hand that hits a hand enemy in the mode the round asks for (勝って, あいこ, 負けて).</summary>
	protected static int Hitting(int enemy)
	{
		int mode = Array.IndexOf(new[] { "勝って", "あいこ", "負けて" }, Text("TextMode"));
		return mode == 0 ? (enemy + 2) % 3 : mode == 1 ? enemy : (enemy + 1) % 3;
	}

	protected static void TapHand(int hand, float seconds = 0.4f)
	{
		Engine.Tap(hands[hand]);
		Engine.Frame();
		Engine.Wait(seconds);
	}

	protected static void HitFront()
	{
		int enemy = Front();
		TapHand(enemy >= 3 ? 0 : Hitting(enemy));
	}
}
