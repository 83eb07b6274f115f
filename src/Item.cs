/// <summary>
/// Abstract base for Loot, PowerUp and PowerDown, adding nothing beyond LevelElement.
/// </summary>
public abstract class Item : LevelElement
{
  public Item(int pathPosition) : base(pathPosition)
  {
  }
}
