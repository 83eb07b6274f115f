/// <summary>
/// Item carrying a Coin or Diamond type; Level makes diamonds one time in seven.
/// </summary>
public class Loot : Item
{
  public enum LootType { Coin, Diamond }
  private LootType mType;

  public Loot(LootType type, int pathPosition) : base(pathPosition)
  {
    mType = type;
  }

  public LootType Type { get { return mType; } }
}
