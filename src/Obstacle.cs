/// <summary>
/// Level element tagged Hole or Barrier, exposing the kind fixed at construction through the
/// lowercase type property.
/// </summary>
public class Obstacle : LevelElement
{
  public enum ObstacleType { Hole, Barrier }
  private ObstacleType mType;

  public Obstacle(ObstacleType type, int pathPosition) : base(pathPosition)
  {
    mType = type;
  }

  public ObstacleType type { get { return mType; } }
}
