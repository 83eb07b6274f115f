/// <summary>
/// The tricks a player is shown once.
/// </summary>
public enum Tricks
{
	Loop,
}
