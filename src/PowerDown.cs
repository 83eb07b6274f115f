/*
 * Item whose kind, Speed, NoColor or Drunk, is fixed at construction and read back through Type.
 */
using System;

public class PowerDown : Item
{
  public enum PowerDownType { Speed, NoColor, Drunk }
  private PowerDownType mType;

  public PowerDown(PowerDownType type, int pathPosition) : base(pathPosition)
  {
    mType = type;
  }

  public PowerDownType Type { get { return mType; } }
}
