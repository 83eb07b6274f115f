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
	/// Runs the start's commands, as a player types them.
	/// </summary>
	protected void Do(params string[] commands)
	{
		foreach (string command in commands)
			Commands.Execute(command, Printed);
	}

	protected string Show()
	{
		StringWriter screen = new StringWriter();
		Commands.Execute("show", screen);
		return screen.ToString();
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
