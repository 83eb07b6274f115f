// The start's commands: what a player does on the phone, one a line, each followed by one frame.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using ColorShape.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
	/// <summary>
	/// Runs one command line; false once the game should end.
	/// </summary>
	public static bool Execute(string line, TextWriter output)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return true;
		switch (words[0])
		{
			case "show":
				Show(output);
				break;
			case "click":
				if (words.Length < 2)
				{
					output.WriteLine("click NAME [N]");
					return true;
				}
				Click(words[1], words.Length > 2 ? int.Parse(words[2]) : 1, output);
				break;
			case "left":
			case "right":
				Swipe(words[0] == "left" ? -1 : 1);
				break;
			case "back":
				Host.PressKey(KeyCode.Escape);
				break;
			case "wait":
				int frames = (int)Math.Round(float.Parse(words.Length > 1 ? words[1] : "1", CultureInfo.InvariantCulture) / Host.FrameTime);
				for (int i = 1; i < frames; i++)
					Host.Frame();
				break;
			case "quit":
				return false;
			default:
				output.WriteLine("Commands: show, click NAME [N], left, right, back, wait S, quit");
				return true;
		}
		Camera camera = Camera.main;
		Host.Frame();
		// A scene that has just loaded starts, and its first animations play, before the player
		// can see it.
		if (Camera.main != camera)
		{
			Host.Frame();
			Host.Frame();
		}
		return !Host.QuitRequested;
	}

	/// <summary>
	/// The scene's name, each visible label, on Home the hero and its trail, and in Game the hero
	/// and the gates rows on screen.
	/// </summary>
	static void Show(TextWriter output)
	{
		output.WriteLine("== " + Host.ActiveScene + " ==");
		foreach (Component c in Host.Roots.SelectMany(r => r.GetComponentsInChildren<Graphic>()))
		{
			string text = c is Text ? ((Text)c).text : c is TMP_Text ? ((TMP_Text)c).text : null;
			// A label in the world, not on a canvas, shows only while it is in the camera's view.
			bool inView = !(c is TextMeshPro) || Math.Abs(c.transform.position.y - Camera.main.transform.position.y) <= Camera.main.orthographicSize;
			if (((Graphic)c).enabled && inView && !string.IsNullOrEmpty(text))
				output.WriteLine(c.name + ": " + text.Replace("\n", " / "));
		}

		CustomableHero homeHero = Host.Roots.SelectMany(r => r.GetComponentsInChildren<CustomableHero>()).FirstOrDefault();
		if (homeHero != null)
			output.WriteLine("Hero: " + Describe(homeHero.Symbol) + ", trail " + Trail(homeHero));

		HeroComponent hero = Host.Roots.Select(r => r.GetComponent<HeroComponent>()).FirstOrDefault(h => h != null);
		if (hero == null || hero.Hero == null)
			return;
		output.WriteLine("Hero: lane " + hero.Hero.PathPosition + ", " + Describe(hero.Hero.Symbol) + (hero.Hero.IsDead ? ", dead" : ""));
		var rows = Host.Roots.Select(r => r.GetComponent<RowComponent>())
			.Where(r => r != null && r.transform.position.y < 6f && r.transform.position.y > -6f)
			.OrderBy(r => r.transform.position.y);
		foreach (RowComponent row in rows)
		{
			var gates = row.GetComponentsInChildren<GateComponent>().Where(g => g.Gate != null).OrderBy(g => g.Gate.PathPosition);
			var loots = row.GetComponentsInChildren<LootComponent>().Where(l => l.Loot != null);
			output.WriteLine(string.Format(CultureInfo.InvariantCulture, "Row at {0:F1}: ", row.transform.position.y)
				+ string.Join(" | ", gates.Select(g => "lane " + g.Gate.PathPosition + " " + Describe(g.Gate.Symbol))
					.Concat(loots.Select(l => "lane " + l.Loot.PathPosition + " " + l.Loot.Type))));
		}
	}

	/// <summary>
	/// The trail that the hero shows: the one whose particles are of its colour.
	/// </summary>
	static string Trail(CustomableHero hero)
	{
		TrailSkinRenderer trail = hero.GetComponentInChildren<TrailSkinRenderer>();
		return trail == null ? "none" : Scenes.trails.FirstOrDefault(name =>
			Resources.Load<TrailSkinRenderer>("Trails/" + name).GetComponent<ParticleSystem>().main.startColor == trail.GetComponent<ParticleSystem>().main.startColor);
	}

	static string Describe(Symbol symbol)
	{
		return symbol == null ? "no symbol" : symbol.Color + " " + symbol.Shape;
	}

	/// <summary>
	/// Presses the N-th button, active and interactable, whose click the scene wired to the method
	/// NAME.
	/// </summary>
	static void Click(string name, int n, TextWriter output)
	{
		var buttons = Host.Roots.SelectMany(r => r.GetComponentsInChildren<Button>())
			.Where(b => b.isActiveAndEnabled && b.interactable)
			.Where(b => Enumerable.Range(0, b.onClick.GetPersistentEventCount()).Any(i => b.onClick.GetPersistentMethodName(i) == name))
			.ToList();
		if (buttons.Count < n)
		{
			output.WriteLine("Nothing to click: " + name + (n > 1 ? " " + n : ""));
			return;
		}
		buttons[n - 1].onClick.Invoke();
	}

	/// <summary>
	/// A finger down on that half of the screen, which a tap reads, then moved on sideways and up,
	/// which a swipe reads.
	/// </summary>
	static void Swipe(int direction)
	{
		float startX = Screen.width * (0.5f + 0.05f * direction);
		float endX = Screen.width * (0.5f + 0.4f * direction);
		float y = Screen.height / 2f;
		Host.SetTouches(new Touch { phase = TouchPhase.Began, position = new Vector2(startX, y) });
		Host.Frame();
		Host.SetTouches(new Touch { phase = TouchPhase.Moved, position = new Vector2(endX, y) });
		Host.Frame();
		Host.SetTouches(new Touch { phase = TouchPhase.Ended, position = new Vector2(endX, y) });
	}
}
