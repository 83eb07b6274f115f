namespace ColorShape
{
	/// <summary>
	/// The colours a symbol can take.
	/// </summary>
	public enum ColorSet
	{
		Blue,
		Cyan,
		Green,
		Orange,
		Pink,
		Purple,
		Red,
		Yellow,
	}

	/// <summary>
	/// The theme colours of a run, one for every 10 points (Colors.GetRankColor gives the order).
	/// </summary>
	public enum RankColorSet
	{
		Blue,
		BlueGreen,
		Cyan,
		Green,
		Orange,
		Pink,
		Purple,
		Red,
		Yellow,
	}

	/// <summary>
	/// The screens whose scenery takes a tint.
	/// </summary>
	public enum SceneryColorSet
	{
		Home,
		GameOver,
		Store,
		Customization,
	}
}
