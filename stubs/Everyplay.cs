// Stand-in for the Everyplay video recording SDK: it keeps the recording state and the metadata
// of the recording; nothing is filmed.
using System.Collections.Generic;

public static class Everyplay
{
	static bool mRecording;
	static bool mPaused;
	static Dictionary<string, object> mMetadata = new Dictionary<string, object>();

	/// <summary>
	/// The metadata given to the current recording, for the host to read.
	/// </summary>
	public static IDictionary<string, object> Metadata
	{
		get { return mMetadata; }
	}

	public static void StartRecording()
	{
		mRecording = true;
		mPaused = false;
		mMetadata.Clear();
	}

	public static void StopRecording()
	{
		mRecording = false;
		mPaused = false;
	}

	public static void PauseRecording()
	{
		mPaused = true;
	}

	public static void ResumeRecording()
	{
		mPaused = false;
	}

	public static bool IsRecording()
	{
		return mRecording;
	}

	public static bool IsPaused()
	{
		return mPaused;
	}

	public static void SetMetadata(string key, object val)
	{
		mMetadata[key] = val;
	}

	internal static void Reset()
	{
		StopRecording();
		mMetadata.Clear();
	}
}
