/*
 * Builds one row of three gates, each a Symbol of shape and color at path position 0, 1 or 2, and
 * chooses the HeroSymbol the hero carries for that row. The level-aware constructor sets the row's
 * distance, then GenerateGateRow picks a layout: fixed tutorial rows while the tutorial has not
 * been displayed, otherwise one of three random strategies weighted by level step. Shape pools
 * come from ColorShape.Shapes.PlayableShapes for the row number and color pools from
 * ColorShape.Colors.PlayableColors. Gates get a one-in-three rotating flag once the row number
 * passes 35.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GatesRow : Row
{
  /// <summary>
  /// Level reads this when the row is dequeued in SelectSymbolForHero; every layout of the
  /// level-aware constructor assigns it.
  /// </summary>
  public Symbol HeroSymbol;

  public GatesRow(float distance, int gatesRowNumber) : base(distance)
  {
    GenerateGateRow(gatesRowNumber);
  }

  /// <summary>
  /// With no explicit base call, Row's parameterless constructor runs first, so mDistance is set
  /// here. gatesRowNumber counts gate rows over the whole game from 1, and gatesRowNumberInStep
  /// counts them since the level step last changed.
  /// </summary>
  public GatesRow(int levelStep, int gatesRowNumber, bool haveObstacleOrLootRowBefore, int gatesRowNumberInStep)
  {
    // The first gate row of a game always sits at distance 3, whether or not a loot row came
    // before it.
    if (gatesRowNumber == 1)
    {
      mDistance = 3;
      GenerateGateRow(gatesRowNumber, levelStep);
      return;
    }

    // Later rows take their distance from the inherited GetDistance, which Level also calls to
    // place loot rows.
    mDistance = GetDistance(levelStep, gatesRowNumber, gatesRowNumberInStep);

    // A loot or obstacle row already fills part of the gap, so this gate row comes at half
    // distance; for example 8 would become 4.
    if (haveObstacleOrLootRowBefore)
      mDistance = mDistance / 2;
    GenerateGateRow(gatesRowNumber, levelStep);
  }

  private void GenerateGateRow(int gatesRowNumber, int levelStep)
  {
    // Rows 1 to 5 use the fixed tutorial layouts only while PlayerManager reports the tutorial as
    // not yet displayed; after that those rows are random like any other.
    if (!Singleton<PlayerManager>.Instance.IsTutoDisplayed() && gatesRowNumber <= 5)
    {
      GenerateGateRowTuto(gatesRowNumber);
      return;
    }

    // Range with ints excludes its upper bound, so random is 0 to 4 and each branch that tests
    // random == 0 is taken one time in five.
    int random = UnityEngine.Random.Range(0, 5);
    // Steps 0 and 1 mostly give two-of-three with a rare all-three layout, step 2 mostly
    // two-of-three with a rare fully random one, step 3 mostly fully random, and step 4 onward
    // always fully random.
    switch (levelStep)
    {
      case 0:
      case 1:
        if (random == 0)
          GenerateGateRow3ChancesOutOf3(gatesRowNumber);
        else
          GenerateGateRow2ChancesOutOf3(gatesRowNumber);
        break;
      case 2:
        if (random == 0)
          GenerateGateRowRandom(gatesRowNumber);
        else
          GenerateGateRow2ChancesOutOf3(gatesRowNumber);
        break;
      case 3:
        if (random == 0)
          GenerateGateRow2ChancesOutOf3(gatesRowNumber);
        else
          GenerateGateRowRandom(gatesRowNumber);
        break;
      default:
        GenerateGateRowRandom(gatesRowNumber);
        break;
    }
  }

  /// <summary>
  /// Tuto
  /// </summary>
  private void GenerateGateRowTuto(int gatesRowNumber)
  {
    // Gates here never rotate and sit at positions 0, 1, 2 in insertion order. Any other row
    // number adds nothing, but the caller only gets here for rows up to 5.
    switch (gatesRowNumber)
    {
      case 1:
        AddLevelElement(new Gate(new Symbol(ColorShape.Shape.Tetragon, ColorShape.ColorSet.Red), false, 0));
        AddLevelElement(new Gate(new Symbol(ColorShape.Shape.Tetragon, ColorShape.ColorSet.Green), false, 1));
        AddLevelElement(new Gate(new Symbol(ColorShape.Shape.Tetragon, ColorShape.ColorSet.Blue), false, 2));
        HeroSymbol = new Symbol(ColorShape.Shape.Trigon, ColorShape.ColorSet.Red);
        break;

      case 2:
        AddLevelElement(new Gate(new Symbol(ColorShape.Shape.Circle, ColorShape.ColorSet.Pink), false, 0));
        AddLevelElement(new Gate(new Symbol(ColorShape.Shape.Circle, ColorShape.ColorSet.Yellow), false, 1));
        AddLevelElement(new Gate(new Symbol(ColorShape.Shape.Circle, ColorShape.ColorSet.Purple), false, 2));
        HeroSymbol = new Symbol(ColorShape.Shape.Hexagon, ColorShape.ColorSet.Yellow);
        break;

      case 3:
        AddLevelElement(new Gate(new Symbol(ColorShape.Shape.Trigon, ColorShape.ColorSet.Yellow), false, 0));
        AddLevelElement(new Gate(new Symbol(ColorShape.Shape.Tetragon, ColorShape.ColorSet.Yellow), false, 1));
        AddLevelElement(new Gate(new Symbol(ColorShape.Shape.Circle, ColorShape.ColorSet.Yellow), false, 2));
        HeroSymbol = new Symbol(ColorShape.Shape.Circle, ColorShape.ColorSet.Blue);
        break;

      case 4:
        AddLevelElement(new Gate(new Symbol(ColorShape.Shape.Circle, ColorShape.ColorSet.Cyan), false, 0));
        AddLevelElement(new Gate(new Symbol(ColorShape.Shape.Trigon, ColorShape.ColorSet.Cyan), false, 1));
        AddLevelElement(new Gate(new Symbol(ColorShape.Shape.Tetragon, ColorShape.ColorSet.Cyan), false, 2));
        HeroSymbol = new Symbol(ColorShape.Shape.Trigon, ColorShape.ColorSet.Pink);
        break;

      case 5:
        AddLevelElement(new Gate(new Symbol(ColorShape.Shape.Tetragon, ColorShape.ColorSet.Green), false, 0));
        AddLevelElement(new Gate(new Symbol(ColorShape.Shape.Circle, ColorShape.ColorSet.Pink), false, 1));
        AddLevelElement(new Gate(new Symbol(ColorShape.Shape.Hexagon, ColorShape.ColorSet.Blue), false, 2));
        HeroSymbol = new Symbol(ColorShape.Shape.Tetragon, ColorShape.ColorSet.Green);
        break;
    }
  }

  /// <summary>
  /// Each of the three gates shares the shape, the color or both with a freshly drawn HeroSymbol.
  /// Positions are drawn without replacement from 0 to 2, so the gates are distinct in position but
  /// added in random position order.
  /// </summary>
  private void GenerateGateRow3ChancesOutOf3(int gatesRowNumber)
  {
    List<ColorShape.Shape> possibleShapes = ColorShape.Shapes.PlayableShapes(gatesRowNumber).ToList();
    List<ColorShape.ColorSet> possibleColors = ColorShape.Colors.PlayableColors.ToList();
    List<int> pathPositions = new List<int>() { 0, 1, 2 };
    int randomIndex = 0;

    randomIndex = UnityEngine.Random.Range(0, possibleShapes.Count);
    ColorShape.Shape heroShape = possibleShapes.ElementAt(randomIndex);
    randomIndex = UnityEngine.Random.Range(0, possibleColors.Count);
    ColorShape.ColorSet heroColor = possibleColors.ElementAt(randomIndex);
    HeroSymbol = new Symbol(heroShape, heroColor);

    int choice;
    // Becomes true once a gate with the hero's color exists, which cases 1 and 2 both produce.
    bool guaranteedShapeOrColor = false;

    for (int i = 0; i < 3; i++)
    {
      choice = UnityEngine.Random.Range(0, 3);

      // If neither earlier gate took the hero's color, Range(1, 3) yields only 1 or 2, so at least
      // one gate carries it. Example: choices 0 then 0 force the third gate into case 1 or 2.
      if (i == 2 && !guaranteedShapeOrColor)
      {
        choice = UnityEngine.Random.Range(1, 3);
      }

      switch (choice)
      {
        // The color comes from the whole pool, so it can still equal the hero's color by chance.
        case 0: //same Shape, not same color
          heroShape = HeroSymbol.Shape;
          randomIndex = UnityEngine.Random.Range(0, possibleColors.Count);
          heroColor = possibleColors.ElementAt(randomIndex);
          randomIndex = UnityEngine.Random.Range(0, pathPositions.Count);
          int currentPathPosition = pathPositions.ElementAt(randomIndex);
          pathPositions.RemoveAt(randomIndex);
          AddLevelElement(new Gate(new Symbol(heroShape, heroColor), IsRotatingGate(gatesRowNumber), currentPathPosition));
          break;

        case 1: //not same Shape, same color
          randomIndex = UnityEngine.Random.Range(0, possibleShapes.Count);
          heroShape = possibleShapes.ElementAt(randomIndex);
          heroColor = HeroSymbol.Color;
          randomIndex = UnityEngine.Random.Range(0, pathPositions.Count);
          currentPathPosition = pathPositions.ElementAt(randomIndex);
          pathPositions.RemoveAt(randomIndex);
          AddLevelElement(new Gate(new Symbol(heroShape, heroColor), IsRotatingGate(gatesRowNumber), currentPathPosition));
          guaranteedShapeOrColor = true;
          break;

        case 2: //same Shape, same color
          heroShape = HeroSymbol.Shape;
          heroColor = HeroSymbol.Color;
          randomIndex = UnityEngine.Random.Range(0, pathPositions.Count);
          currentPathPosition = pathPositions.ElementAt(randomIndex);
          pathPositions.RemoveAt(randomIndex);
          AddLevelElement(new Gate(new Symbol(heroShape, heroColor), IsRotatingGate(gatesRowNumber), currentPathPosition));
          guaranteedShapeOrColor = true;
          break;
      }
    }
  }

  /// <summary>
  /// The first two gates follow the three-gate rules, with the second forced to the hero's color if
  /// the first lacks it; the third gate is an unrelated random symbol.
  /// </summary>
  private void GenerateGateRow2ChancesOutOf3(int gatesRowNumber)
  {
    List<ColorShape.Shape> possibleShapes = ColorShape.Shapes.PlayableShapes(gatesRowNumber).ToList();
    List<ColorShape.ColorSet> possibleColors = ColorShape.Colors.PlayableColors.ToList();
    List<int> pathPositions = new List<int>() { 0, 1, 2 };
    int randomIndex = 0;

    randomIndex = UnityEngine.Random.Range(0, possibleShapes.Count);
    ColorShape.Shape heroShape = possibleShapes.ElementAt(randomIndex);
    randomIndex = UnityEngine.Random.Range(0, possibleColors.Count);
    ColorShape.ColorSet heroColor = possibleColors.ElementAt(randomIndex);
    HeroSymbol = new Symbol(heroShape, heroColor);

    // Lives outside the switch because the single AddLevelElement after it uses whichever position
    // the case picked.
    int currentPathPosition = 0;
    int choice;
    bool guaranteedShapeOrColor = false;

    for (int i = 0; i < 2; i++)
    {
      choice = UnityEngine.Random.Range(0, 3);

      if (i == 1 && !guaranteedShapeOrColor)
      {
        choice = UnityEngine.Random.Range(1, 3);
      }

      switch (choice)
      {
        case 0: //same Shape, not same color
          heroShape = HeroSymbol.Shape;
          randomIndex = UnityEngine.Random.Range(0, possibleColors.Count);
          heroColor = possibleColors.ElementAt(randomIndex);
          randomIndex = UnityEngine.Random.Range(0, pathPositions.Count);
          currentPathPosition = pathPositions.ElementAt(randomIndex);
          pathPositions.RemoveAt(randomIndex);
          break;

        case 1: //not same Shape, same color
          randomIndex = UnityEngine.Random.Range(0, possibleShapes.Count);
          heroShape = possibleShapes.ElementAt(randomIndex);
          heroColor = HeroSymbol.Color;
          randomIndex = UnityEngine.Random.Range(0, pathPositions.Count);
          currentPathPosition = pathPositions.ElementAt(randomIndex);
          pathPositions.RemoveAt(randomIndex);
          guaranteedShapeOrColor = true;
          break;

        case 2: //same Shape, same color
          heroShape = HeroSymbol.Shape;
          heroColor = HeroSymbol.Color;
          randomIndex = UnityEngine.Random.Range(0, pathPositions.Count);
          currentPathPosition = pathPositions.ElementAt(randomIndex);
          pathPositions.RemoveAt(randomIndex);
          guaranteedShapeOrColor = true;
          break;
      }

      AddLevelElement(new Gate(new Symbol(heroShape, heroColor), IsRotatingGate(gatesRowNumber), currentPathPosition));
    }

    // Shape and color are drawn independently from the full pools, so this gate may or may not
    // resemble HeroSymbol; exactly one position remains for it.
    randomIndex = UnityEngine.Random.Range(0, possibleShapes.Count);
    heroShape = possibleShapes.ElementAt(randomIndex);
    randomIndex = UnityEngine.Random.Range(0, possibleColors.Count);
    heroColor = possibleColors.ElementAt(randomIndex);
    randomIndex = UnityEngine.Random.Range(0, pathPositions.Count);
    currentPathPosition = pathPositions.ElementAt(randomIndex);
    pathPositions.RemoveAt(randomIndex);
    AddLevelElement(new Gate(new Symbol(heroShape, heroColor), IsRotatingGate(gatesRowNumber), currentPathPosition));
  }

  /// <summary>
  /// Three gates get pairwise distinct shapes and colors, removed from the pools as drawn, at
  /// positions 0, 1, 2 in order. HeroSymbol then takes one of those gate colors and, with equal
  /// odds, either a gate shape or a shape no gate uses.
  /// </summary>
  private void GenerateGateRowRandom(int gatesRowNumber)
  {
    List<ColorShape.Shape> heroPossibleShapes = new List<ColorShape.Shape>();
    List<ColorShape.Shape> possibleShapes = ColorShape.Shapes.PlayableShapes(gatesRowNumber).ToList();
    List<ColorShape.ColorSet> heroPossibleColors = new List<ColorShape.ColorSet>();
    List<ColorShape.ColorSet> possibleColors = ColorShape.Colors.PlayableColors.ToList();

    int randomIndex = 0;

    for (int i = 0; i < 3; i++)
    {
      randomIndex = UnityEngine.Random.Range(0, possibleShapes.Count);
      ColorShape.Shape heroShape = possibleShapes.ElementAt(randomIndex);
      possibleShapes.RemoveAt(randomIndex);
      heroPossibleShapes.Add(heroShape);
      randomIndex = UnityEngine.Random.Range(0, possibleColors.Count);
      ColorShape.ColorSet heroColor = possibleColors.ElementAt(randomIndex);
      possibleColors.RemoveAt(randomIndex);
      heroPossibleColors.Add(heroColor);

      AddLevelElement(new Gate(new Symbol(heroShape, heroColor), IsRotatingGate(gatesRowNumber), i));
    }

    Symbol heroSymbol = null;

    ColorShape.Shape randomShape = ColorShape.Shape.Circle;
    int randomChoice = UnityEngine.Random.Range(0, 2);
    switch (randomChoice)
    {
      case 0:
        randomIndex = UnityEngine.Random.Range(0, heroPossibleShapes.Count);
        randomShape = heroPossibleShapes.ElementAt(randomIndex);
        break;
      case 1:
        // Draws from the shapes left after the loop removed three, so this relies on
        // PlayableShapes returning more than three shapes for this row.
        randomIndex = UnityEngine.Random.Range(0, possibleShapes.Count);
        randomShape = possibleShapes.ElementAt(randomIndex);
        break;
    }

    if (heroSymbol == null)
    {
      randomIndex = UnityEngine.Random.Range(0, heroPossibleColors.Count);
      ColorShape.ColorSet randomColor = heroPossibleColors.ElementAt(randomIndex);
      heroSymbol = new Symbol(randomShape, randomColor);
    }

    HeroSymbol = heroSymbol;
  }

  /// <summary>
  /// Rows after 35 give each gate a one-in-three chance of rotating, as Range(0, 3) == 0 holds for
  /// one value of three; earlier rows never rotate.
  /// </summary>
  private bool IsRotatingGate(int gatesRowNumber)
  {
    if (gatesRowNumber > 35)
    {
      if (UnityEngine.Random.Range(0, 3) == 0)
        return true;
      else
        return false;
    }
    else
      return false;
  }

  /// <summary>
  /// Used by the distance-only constructor: three gates with distinct shapes and colors at
  /// positions 0 to 2, with no HeroSymbol assigned. Rotation starts at row 35 here, one row earlier
  /// than in IsRotatingGate.
  /// </summary>
  private void GenerateGateRow(int gatesRowNumber)
  {
    List<ColorShape.Shape> possibleShapes = ColorShape.Shapes.PlayableShapes(gatesRowNumber).ToList();
    List<ColorShape.ColorSet> possibleColors = ColorShape.Colors.PlayableColors.ToList();

    int randomIndex = 0;

    for (int i = 0; i < 3; i++)
    {
      randomIndex = UnityEngine.Random.Range(0, possibleShapes.Count);
      ColorShape.Shape heroShape = possibleShapes.ElementAt(randomIndex);
      possibleShapes.RemoveAt(randomIndex);
      randomIndex = UnityEngine.Random.Range(0, possibleColors.Count);
      ColorShape.ColorSet heroColor = possibleColors.ElementAt(randomIndex);
      possibleColors.RemoveAt(randomIndex);

      bool isTurningGate;

      if (gatesRowNumber >= 35)
      {
        if (UnityEngine.Random.Range(0, 3) == 0)
          isTurningGate = true;
        else
          isTurningGate = false;
      }
      else
        isTurningGate = false;

      AddLevelElement(new Gate(new Symbol(heroShape, heroColor), isTurningGate, i));
    }
  }

  /// <summary>
  /// Indexes the stored elements directly, so the element at index must be a Gate or the cast
  /// throws.
  /// </summary>
  public Gate GetGate(int index)
  {
    return (Gate)mLevelElements[index];
  }

  /// <summary>
  /// Returns a list containing all used colors on the row
  /// </summary>
  public List<ColorShape.ColorSet> GetUsedColors()
  {
    // OfType skips non-gate elements and Distinct collapses repeats, so two red gates give a
    // single red entry.
    return LevelElements.OfType<Gate>().Select(g => g.Symbol.Color).Distinct().ToList();
  }

  /// <summary>
  /// Returns a list containing all used shapes on the row
  /// </summary>
  public List<ColorShape.Shape> GetUsedShapes()
  {
    return LevelElements.OfType<Gate>().Select(g => g.Symbol.Shape).Distinct().ToList();
  }
}
