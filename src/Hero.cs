/*
 * Holds the hero's current symbol, dead flag and path position, starting alive at position 1, the
 * middle of positions 0 to 2.
 */
using System.Text;
using UnityEngine;

public class Hero
{
  public Hero()
  {
    IsDead = false;
    PathPosition = 1;
  }

  public Symbol Symbol { get; set; }

  public bool IsDead { get; set; }

  public int PathPosition { get; set; }

  /// <summary>
  /// A mismatch also marks the hero dead; a missing symbol logs an error and fails without killing
  /// the hero.
  /// </summary>
  public bool CanPassGate(Gate gate)
  {
    if (Symbol == null)
    {
      Debug.LogError("Hero symbol is null!");
      return false;
    }

    Symbol gateSymbol = gate.Symbol;
    if (Symbol.Match(gateSymbol))
      return true;

    IsDead = true;
    return false;
  }

  public override string ToString()
  {
    StringBuilder builder = new StringBuilder("[Symbol: ");
    builder.Append(Symbol != null ? Symbol.ToString() : "null");
    builder.Append(", IsDead: ");
    builder.Append(IsDead);
    builder.Append(", PathPosition: ");
    builder.Append(PathPosition);
    builder.Append("]");
    return builder.ToString();
  }
}
