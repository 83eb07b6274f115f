using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world: the stand-in host, the game's shared objects and the
/// player's preferences start over, and what the game prints is kept in Printed.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly StringWriter Printed = new StringWriter();
	readonly TextWriter mConsole = Console.Out;

	protected GameTest()
	{
		Host.Reset();
		foreach (Type type in new[] { typeof(StoreManager), typeof(TailSkinProvider), typeof(Localizer), typeof(GestureDetector) })
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic).Where(f => f.FieldType == type))
				field.SetValue(null, null);
		}
		UnityEngine.Random.InitState(7);
		Console.SetOut(Printed);
	}

	public void Dispose()
	{
		Console.SetOut(mConsole);
	}

	/// <summary>
	/// Runs the start's commands, as a player types them; a click that finds no button fails.
	/// </summary>
	protected void Do(params string[] commands)
	{
		foreach (string command in commands)
			Assert.DoesNotContain("Nothing to click", Answer(command));
	}

	/// <summary>
	/// What the start answers to a command.
	/// </summary>
	protected static string Answer(string command)
	{
		StringWriter answer = new StringWriter();
		Commands.Execute(command, answer);
		return answer.ToString();
	}

	/// <summary>
	/// The lines printed so far that start with the prefix, e.g. "[Sound]".
	/// </summary>
	protected string[] Lines(string prefix)
	{
		return Printed.ToString().Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith(prefix)).ToArray();
	}

	protected static string Show()
	{
		return Answer("show");
	}

	/// <summary>
	/// Plays as a player would: moves the hero to the lane of a gate of the next row that it can
	/// pass (or, with toDie, one it can't), or to a loot, until the condition holds or the run ends.
	/// </summary>
	protected void Play(Func<bool> until, bool toDie = false)
	{
		for (int frame = 0; frame < 60 * 120 && Host.ActiveScene == "Game" && !until(); frame++)
		{
			LastScore = Score;
			HeroComponent hero = Find<HeroComponent>();
			int? lane = hero.Hero == null || hero.Hero.Symbol == null ? null : NextLane(hero, !toDie);
			if (lane.HasValue && lane != hero.Hero.PathPosition)
				Do((lane - hero.Hero.PathPosition + 3) % 3 == 1 ? "right" : "left");
			else
				Host.Frame();
		}
		if (Host.ActiveScene != "Game")
			Do("wait 0.1");
	}

	/// <summary>
	/// The score of the run when Play last looked.
	/// </summary>
	protected int LastScore;

	protected void Die()
	{
		Play(() => false, true);
	}

	static int? NextLane(HeroComponent hero, bool pass)
	{
		float heroY = hero.transform.position.y;
		RowComponent next = Host.Roots.Select(r => r.GetComponent<RowComponent>())
			.Where(r => r != null && r.transform.position.y > heroY - 1f)
			.Where(r => r.GetComponentsInChildren<GateComponent>().All(g => g.colliders.Any(c => c.enabled)))
			.OrderBy(r => r.transform.position.y)
			.FirstOrDefault();
		if (next == null)
			return null;
		GateComponent gate = next.GetComponentsInChildren<GateComponent>()
			.Where(g => g.Gate != null && g.Gate.Symbol.Match(hero.Hero.Symbol) == pass)
			.OrderBy(g => g.Gate.PathPosition != hero.Hero.PathPosition)
			.FirstOrDefault();
		LootComponent loot = next.GetComponentsInChildren<LootComponent>().FirstOrDefault(l => l.Loot != null);
		return gate != null ? gate.Gate.PathPosition : loot != null && pass ? loot.Loot.PathPosition : (int?)null;
	}

	protected static int Score
	{
		get { return int.Parse("0" + Find<GameComponent>().scoreText.text); }
	}

	protected static T Find<T>() where T : Component
	{
		return Host.Roots.SelectMany(r => r.GetComponentsInChildren<T>()).FirstOrDefault();
	}

	protected static PlayerManager Player
	{
		get { return PlayerManager.Instance; }
	}
}
