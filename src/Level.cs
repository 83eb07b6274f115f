/*
 * Produces the game's sequence of rows, mostly gate rows with occasional loot or obstacle rows in
 * between, and tracks speed and level step. GetRow calls GenerateRow and queues each gate row so
 * SelectSymbolForHero can hand out their hero symbols oldest first, so rows must be generated
 * before their symbols are requested. OnGatePassed moves the level step and speed with the score,
 * and the step and gate counters feed the distance and layout of upcoming rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Level
{
  /// <summary>
  /// Speed added per score point. Example: starting at step 2 gives 3.2 + 5 * 2 * 0.015 = 3.35, and
  /// a later score of 10 gives 3.35 + 10 * 0.015 = 3.5.
  /// </summary>
  private const float coeffSpeedByScore = 0.015f;

  private List<GatesRow> mGatesRows;

  private float mInitialSpeed = 0;
  private float mCurrentSpeed = 0;

  private int mLevelStep = 0;
  /// <summary>
  /// Passed on as the gate row number, so the first gate row is number 1.
  /// </summary>
  private int mCountGatesRowCreated = 0; //de la game
  private int mCountGatesRowCreatedInLevelStep = 0; //de la game

  /// <summary>
  /// Non-zero when loot rows were planned since the last gate row, which halves the next gate row's
  /// distance.
  /// </summary>
  private int mCountRowBetweenTwoGates = 0;
  private int mCountRowsWithLootsAndObstaclesToCreate = 0;
  private int mCountRowsWithLootsAndObstaclesCreated = 0;

  /// <summary>
  /// Picks which loot row of the current run gets the loot; with at most one row planned it is
  /// always 0.
  /// </summary>
  private int mIndexRowToAddLoot = 0;

  private Row mLastRow;
  public Level(bool isTuto)
  {
    // The tutorial always starts at step 0; otherwise PlayerManager supplies the starting step,
    // which also raises the initial speed.
    mLevelStep = isTuto ? 0 : Singleton<PlayerManager>.Instance.GetInitialLevelStep();
    mGatesRows = new List<GatesRow>();
    mInitialSpeed = 3.2f + 5 * mLevelStep * coeffSpeedByScore;
    mCurrentSpeed = mInitialSpeed;
  }

  public float Speed { get { return mCurrentSpeed; } }

  public void OnGatePassed(int score)
  {
    // Every multiple of 5 advances the step and restarts its gate count, and a score of 0 would
    // count too. Speed is recomputed from the initial speed, not added to the current one.
    if (score % 5 == 0)
    {
      mLevelStep++;
      mCountGatesRowCreatedInLevelStep = 0;
    }
    mCurrentSpeed = mInitialSpeed + score * coeffSpeedByScore;
  }

  public Row GetRow()
  {
    Row row = GenerateRow();
    // Only gate rows are queued, since only they carry a HeroSymbol.
    if (row is GatesRow)
      mGatesRows.Add((GatesRow)row);
    return row;
  }

  public Row GenerateRow()
  {
    // Example after the sixth gate row: one loot row is planned and none created, so a loot row is
    // returned; on the next call the plan is kept, 1 < 1 fails, the plan resets and a gate row
    // follows.
    SetCountRowWithLootAndObstacleToCreate();

    if (mCountRowsWithLootsAndObstaclesCreated < mCountRowsWithLootsAndObstaclesToCreate)
    {
      mLastRow = GenerateRowWithLootsAndObstacles();
      return mLastRow;
    }
    else
    {
      mCountRowsWithLootsAndObstaclesToCreate = 0;
      mLastRow = GenerateGatesRow();
      return mLastRow;
    }
  }

  private void SetCountRowWithLootAndObstacleToCreate()
  {
    // An existing plan stays until GenerateRow clears it on producing a gate row.
    if (mCountRowsWithLootsAndObstaclesToCreate != 0)
      return;

    // No loot rows until more than five gate rows exist, then a one-in-three chance of a single
    // one.
    if (mCountGatesRowCreated <= 5)
    {
      mCountRowsWithLootsAndObstaclesToCreate = 0;
    }
    else if (UnityEngine.Random.Range(0, 3) == 0)
    {
      mCountRowsWithLootsAndObstaclesToCreate = 1;
    }
    else
    {
      mCountRowsWithLootsAndObstaclesToCreate = 0;
    }

    // Range(0, 0) returns 0, so the index is 0 for either count.
    mIndexRowToAddLoot = UnityEngine.Random.Range(0, mCountRowsWithLootsAndObstaclesToCreate);

    mCountRowBetweenTwoGates = mCountRowsWithLootsAndObstaclesToCreate;
  }

  public Row GenerateGatesRow()
  {
    mCountGatesRowCreated++;
    mCountGatesRowCreatedInLevelStep++;
    GatesRow gatesRow = new GatesRow(mLevelStep, mCountGatesRowCreated, mCountRowBetweenTwoGates > 0, mCountGatesRowCreatedInLevelStep);
    // Cleared so the next gate row is halved only if new loot rows come in between.
    mCountRowBetweenTwoGates = 0;
    mCountRowsWithLootsAndObstaclesCreated = 0;
    return gatesRow;
  }

  public Row GenerateRowWithLootsAndObstacles()
  {
    int countHoleOnLastRow = 0;
    int countBarrierOnLastRow = 0;
    Row lootsRow;
    Loot loot;
    Hole hole;
    Barrier barrier;

    int obstacleOccupiedPosition;
    
    List<Hole> holeOnLastRow = new List<Hole>();
    List<Barrier> barrierOnLastRow = new List<Barrier>();

    countHoleOnLastRow = 0;
    countBarrierOnLastRow = 0;
    holeOnLastRow.Clear();
    barrierOnLastRow.Clear();

    // Right after a gate row the loot row sits at half the gate spacing; after another loot row it
    // gets distance 0 and that row's holes and barriers are collected for joining.
    if (mLastRow is GatesRow)
    {
      lootsRow = new Row(Row.GetDistance(mLevelStep, mCountGatesRowCreated, mCountGatesRowCreatedInLevelStep) / 2);
    }
    else
    {
      lootsRow = new Row(0);
      for (int j = 0; j < mLastRow.LevelElements.Length; j++)
      {
        LevelElement le = mLastRow.LevelElements[j];

        if (le is Hole)
        {
          countHoleOnLastRow++;
          holeOnLastRow.Add((Hole)le);
        }
        else if (le is Barrier)
        {
          countBarrierOnLastRow++;
          barrierOnLastRow.Add((Barrier)le);
        }
      }
    }

    int countLootToCreate = UnityEngine.Random.Range(0, 2); //0 à 1
    int countHoleToCreate = UnityEngine.Random.Range(0, 3); //0 à 2
    int countBarrierToCreate = UnityEngine.Random.Range(1, 3); //1 à 2

    if (mCountGatesRowCreated <= 5)
    {
      countLootToCreate = 0;
      countHoleToCreate = 0;
      countBarrierToCreate = 0;
    }
    else if (mCountGatesRowCreated > 5 && mCountGatesRowCreated <= 7)
    {
      countLootToCreate = 1;
      countHoleToCreate = 0;
      countBarrierToCreate = 0;
    }
    else if (mCountGatesRowCreated > 7 && mCountGatesRowCreated <= 15)
    {
      countHoleToCreate = 1;
      countBarrierToCreate = 1;
    }
    else if (mCountRowsWithLootsAndObstaclesCreated == mIndexRowToAddLoot)
    {
      countLootToCreate = 1;
    }

    // These are the counts the placement below uses: no holes, no barriers and one loot.
    countHoleToCreate = 0;
    countBarrierToCreate = 0;
    countLootToCreate = 1;

    // Free path positions; each hole, barrier and loot removes its own, so no two elements share a
    // position.
    List<int> positionChoice = new List<int>() { 0, 1, 2 };

    // When the previous row had holes and new ones are due, they reuse those positions, and the
    // facing nozzles on both rows are hidden so the holes join.
    if (countHoleOnLastRow == 2 && countHoleToCreate == 2)
    {
      for (int j = 0; j < countHoleToCreate; j++)
      {
        obstacleOccupiedPosition = holeOnLastRow.ElementAt(j).PathPosition;
        hole = new Hole(obstacleOccupiedPosition);
        hole.ShowDownNozzle = false;
        holeOnLastRow.ElementAt(j).ShowUpNozzle = false;
        positionChoice.Remove(obstacleOccupiedPosition);
        lootsRow.AddLevelElement(hole);
      }
    }
    else if (countHoleOnLastRow == 1 && countHoleToCreate == 2)
    {
      for (int j = 0; j < countHoleToCreate; j++)
      {
        if (j == 0)
        {
          obstacleOccupiedPosition = holeOnLastRow.ElementAt(j).PathPosition;
          hole = new Hole(obstacleOccupiedPosition);
          hole.ShowDownNozzle = false;
          holeOnLastRow.ElementAt(j).ShowUpNozzle = false;
        }
        else
        {
          obstacleOccupiedPosition = positionChoice.ElementAt(UnityEngine.Random.Range(0, positionChoice.Count));
          hole = new Hole(obstacleOccupiedPosition);
        }
        positionChoice.Remove(obstacleOccupiedPosition);
        lootsRow.AddLevelElement(hole);
      }
    }
    else if (countHoleOnLastRow == 2 && countHoleToCreate == 1)
    {
      int randomIndex = UnityEngine.Random.Range(0, holeOnLastRow.Count);
      obstacleOccupiedPosition = holeOnLastRow.ElementAt(randomIndex).PathPosition;
      hole = new Hole(obstacleOccupiedPosition);
      hole.ShowDownNozzle = false;
      holeOnLastRow.ElementAt(randomIndex).ShowUpNozzle = false;
      positionChoice.Remove(obstacleOccupiedPosition);
      lootsRow.AddLevelElement(hole);
    }
    else
    {
      // Positions here are random, but any that lands on a previous hole still gets its nozzles
      // joined.
      for (int j = 0; j < countHoleToCreate; j++)
      {
        obstacleOccupiedPosition = positionChoice.ElementAt(UnityEngine.Random.Range(0, positionChoice.Count));
        hole = new Hole(obstacleOccupiedPosition);

        if (mLastRow != null)
        {
          for (int k = 0; k < mLastRow.LevelElements.Length; k++)
          {
            LevelElement le = mLastRow.LevelElements[k];
            if (le is Hole && le.PathPosition == obstacleOccupiedPosition)
            {
              ((Hole)le).ShowUpNozzle = false;
              hole.ShowDownNozzle = false;
            }
          }
        }

        positionChoice.Remove(obstacleOccupiedPosition);
        lootsRow.AddLevelElement(hole);
      }
    }

    // Barriers follow the same joining rules as holes, choosing only from positions the holes left
    // free.
    if (countBarrierOnLastRow == 2 && countBarrierToCreate == 2)
    {
      for (int j = 0; j < countBarrierToCreate; j++)
      {
        obstacleOccupiedPosition = barrierOnLastRow.ElementAt(j).PathPosition;
        barrier = new Barrier(obstacleOccupiedPosition);
        barrier.ShowDownNozzle = false;
        barrierOnLastRow.ElementAt(j).ShowUpNozzle = false;
        positionChoice.Remove(obstacleOccupiedPosition);
        lootsRow.AddLevelElement(barrier);
      }
    }
    else if (countBarrierOnLastRow == 1 && countBarrierToCreate == 2)
    {
      for (int j = 0; j < countBarrierToCreate; j++)
      {
        if (j == 0)
        {
          obstacleOccupiedPosition = barrierOnLastRow.ElementAt(j).PathPosition;
          barrier = new Barrier(obstacleOccupiedPosition);
          barrier.ShowDownNozzle = false;
          barrierOnLastRow.ElementAt(j).ShowUpNozzle = false;
        }
        else
        {
          obstacleOccupiedPosition = positionChoice.ElementAt(UnityEngine.Random.Range(0, positionChoice.Count));
          barrier = new Barrier(obstacleOccupiedPosition);
        }
        positionChoice.Remove(obstacleOccupiedPosition);
        lootsRow.AddLevelElement(barrier);
      }
    }
    else if (countBarrierOnLastRow == 2 && countBarrierToCreate == 1)
    {
      int randomIndex = UnityEngine.Random.Range(0, barrierOnLastRow.Count);
      obstacleOccupiedPosition = barrierOnLastRow.ElementAt(randomIndex).PathPosition;
      barrier = new Barrier(obstacleOccupiedPosition);
      barrier.ShowDownNozzle = false;
      barrierOnLastRow.ElementAt(randomIndex).ShowUpNozzle = false;
      positionChoice.Remove(obstacleOccupiedPosition);
      lootsRow.AddLevelElement(barrier);
    }
    else
    {
      for (int j = 0; j < countBarrierToCreate; j++)
      {
        obstacleOccupiedPosition = positionChoice.ElementAt(UnityEngine.Random.Range(0, positionChoice.Count));
        barrier = new Barrier(obstacleOccupiedPosition);

        if (mLastRow != null)
        {
          for (int k = 0; k < mLastRow.LevelElements.Length; k++)
          {
            LevelElement le = mLastRow.LevelElements[k];
            if (le is Barrier && le.PathPosition == obstacleOccupiedPosition)
            {
              ((Barrier)le).ShowUpNozzle = false;
              barrier.ShowDownNozzle = false;
            }
          }
        }

        positionChoice.Remove(obstacleOccupiedPosition);
        lootsRow.AddLevelElement(barrier);
      }
    }


    // Loot goes only on the planned row of the run, on a remaining free position, and is a diamond
    // one time in seven.
    if (mCountRowsWithLootsAndObstaclesCreated == mIndexRowToAddLoot && countLootToCreate > 0)
    {
      obstacleOccupiedPosition = positionChoice.ElementAt(UnityEngine.Random.Range(0, positionChoice.Count));
      Loot.LootType lootType = Loot.LootType.Coin;

      if (UnityEngine.Random.Range(0, 7) == 0)
      {
        lootType = Loot.LootType.Diamond;
      }

      loot = new Loot(lootType, obstacleOccupiedPosition);
      positionChoice.Remove(obstacleOccupiedPosition);
      lootsRow.AddLevelElement(loot);
    }

    // GenerateRow compares this count with the plan to decide when the next gate row is due.
    mCountRowsWithLootsAndObstaclesCreated++;
    return lootsRow;
  }

  /// <summary>
  /// Removes and returns the oldest queued gate row's hero symbol; the queue must not be empty, or
  /// ElementAt throws.
  /// </summary>
  public Symbol SelectSymbolForHero(int countGatePassed)
  {
    GatesRow gatesRow = mGatesRows.ElementAt(0);
    Symbol heroSymbol = gatesRow.HeroSymbol;

    mGatesRows.RemoveAt(0);

    return heroSymbol;
  }
}
