/*
 * Item whose kind, Magnet, MultiColor or Booster, is fixed at construction and read back through
 * Type.
 */
using System;

public class PowerUp : Item
{
  public enum PowerUpType { Magnet, MultiColor, Booster }
  private PowerUpType mType;

  public PowerUp(PowerUpType type, int pathPosition) : base(pathPosition)
  {
    mType = type;
  }

  public PowerUpType Type { get { return mType; } }
}
