using System.Collections.Generic;

/// <summary>
/// The hand-overs between scenes.
/// </summary>
public enum Transition
{
	GameToGameOver,
	GameToTrick,
	Current,
}

/// <summary>
/// Hands a value from one scene to the next. The last value handed on a transition stays until
/// another replaces it.
/// </summary>
public static class Bridge<T> where T : struct
{
	#region Private members

	static Dictionary<Transition, T> mValues = new Dictionary<Transition, T>();

	#endregion

	#region Public members

	public static void TransferTo(Transition transition, T value)
	{
		mValues[transition] = value;
	}

	/// <summary>
	/// Null when nothing was handed on that transition.
	/// </summary>
	public static T? ReceivedFrom(Transition transition)
	{
		T value;
		if (mValues.TryGetValue(transition, out value))
			return value;
		return null;
	}

	#endregion
}
