namespace ColorShape
{
	/// <summary>
	/// The value of a shape indexes the gate and hero collider arrays, so the order must follow them.
	/// </summary>
	public enum Shape
	{
		Circle,
		Trigon,
		Tetragon,
		Pentagon,
		Hexagon,
		Heptagon,
		Octagon,
		Nonagon,
		Decagon,
		Pentagram,
		Clubs,
		Diamond,
		Heart,
		Spades,
		Cross,
		DiagonalCross,
	}
}
