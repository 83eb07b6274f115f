/*
 * Places a symbol at a path position; IsRotating is true only when the second constructor's flag
 * is set and Shapes.IsRotatingShape accepts the symbol's shape.
 */
using ColorShape;
using UnityEngine;

public class Gate : LevelElement
{
	#region Private members

	Symbol mSymbol;
	bool mIsRotating;

	#endregion

	#region Constructor

	public Gate(Symbol symbol, int pathPosition) : 
		base(pathPosition)
	{
		mSymbol = symbol;
	}

	public Gate(Symbol symbol, bool isRotating, int pathPosition) :
		base(pathPosition)
	{
		mSymbol = symbol;
		mIsRotating = isRotating;
	}

	#endregion

	#region Public members

	public Symbol Symbol { get { return mSymbol; } }

	public bool IsRotating { get { return Shapes.IsRotatingShape(mSymbol.Shape) && mIsRotating; } }

	#endregion
}
