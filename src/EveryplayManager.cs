/// <summary>
/// Records the runs through Everyplay.
/// </summary>
public static class EveryplayManager
{
	/// <summary>
	/// Each method forwards straight to the Everyplay call of the same name, with no state or
	/// checks of its own.
	/// </summary>
	public static void StartRecording()
	{
		Everyplay.StartRecording();
	}

	public static void PauseRecording()
	{
		Everyplay.PauseRecording();
	}

	public static void ResumeRecording()
	{
		Everyplay.ResumeRecording();
	}

	public static void StopRecording()
	{
		Everyplay.StopRecording();
	}

	public static void SetMetadata(string key, object value)
	{
		Everyplay.SetMetadata(key, value);
	}
}
