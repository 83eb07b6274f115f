// Stand-in for the Everyplay video recording SDK: nothing is filmed; what the recording is told
// (start, pause, resume, stop and its metadata) is printed.
using System;

public static class Everyplay
{
	public static void StartRecording()
	{
		Console.WriteLine("[Everyplay] recording started");
	}

	public static void StopRecording()
	{
		Console.WriteLine("[Everyplay] recording stopped");
	}

	public static void PauseRecording()
	{
		Console.WriteLine("[Everyplay] recording paused");
	}

	public static void ResumeRecording()
	{
		Console.WriteLine("[Everyplay] recording resumed");
	}

	public static void SetMetadata(string key, object val)
	{
		Console.WriteLine("[Everyplay] metadata " + key + " = " + val);
	}
}
