/// <summary>
/// Hole obstacle at a path position with up and down nozzle flags, shown by default; Level hides
/// them where holes line up across consecutive rows.
/// </summary>
public class Hole : Obstacle
{
  private bool mShowUpNozzle = true;
  private bool mShowDownNozzle = true;

  public Hole(int pathPosition) : base(ObstacleType.Hole, pathPosition)
  {
  }

  public Hole(int pathPosition, bool showUpNozzle, bool showDownNozzle) : base(ObstacleType.Hole, pathPosition)
  {
    mShowUpNozzle = showUpNozzle;
    mShowDownNozzle = showDownNozzle;
  }

  public bool ShowUpNozzle { get { return mShowUpNozzle; } set { mShowUpNozzle = value; } }

  public bool ShowDownNozzle { get { return mShowDownNozzle; } set { mShowDownNozzle = value; } }
}
