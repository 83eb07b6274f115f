/*
 * Holds a Barrier-type obstacle at a path position, with flags for showing its up and down
 * nozzles; both flags default to true and can still be changed after construction.
 */
using ColorShape;
using UnityEngine;

public class Barrier : Obstacle
{
	#region Private members

	bool mShowUpNozzle = true;
	bool mShowDownNozzle = true;

	#endregion

	#region Constructor

	public Barrier(int pathPosition) : 
		base(ObstacleType.Barrier, pathPosition)
	{
	}

	public Barrier(int pathPosition, bool showUpNozzle, bool showDownNozzle) : 
		base(ObstacleType.Barrier, pathPosition)
	{
		mShowUpNozzle = showUpNozzle;
		mShowDownNozzle = showDownNozzle;
	}

	#endregion

	#region Public members

	public bool ShowUpNozzle { get { return mShowUpNozzle; } set { mShowUpNozzle = value; } }
	public bool ShowDownNozzle { get { return mShowDownNozzle; } set { mShowDownNozzle = value; } }

	#endregion
}
