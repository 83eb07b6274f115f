/// <summary>
/// Base for everything placed on a row, holding a read-only path position set at construction.
/// </summary>
public abstract class LevelElement
{
  private int mPathPosition;

  public LevelElement(int pathPosition)
  {
    mPathPosition = pathPosition;
  }

  public int PathPosition
  {
    get { return mPathPosition; }
  }
}
