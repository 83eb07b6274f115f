/*
 * Holds up to three level elements for one row, together with a distance value, and computes that
 * distance from the level step. Elements fill the fixed array in the order they are added, and
 * unused slots stay null.
 */
using System;

public class Row
{
    public const int maxLevelElementByRow = 3;

    protected LevelElement[] mLevelElements;
    private int mIndex;
    protected float mDistance;

    public Row()
    {
        mLevelElements = new LevelElement[maxLevelElementByRow];
        mIndex = 0;
        mDistance = 0f;
    }

    public Row(float distance)
    {
        mLevelElements = new LevelElement[maxLevelElementByRow];
        mIndex = 0;
        mDistance = distance;
    }

    public float Distance
    {
        get { return mDistance; }
    }

    public LevelElement[] LevelElements
    {
        get { return mLevelElements; }
    }

    public void AddLevelElement(LevelElement levelElement)
    {
        // Writes to the next free slot. A fourth call throws IndexOutOfRangeException because the
        // array holds three.
        mLevelElements[mIndex] = levelElement;
        mIndex++;
    }

    /// <summary>
    /// Steps 0–3 use a fixed 7.5, and later steps draw from lower and lower ranges. The float
    /// overload of Random.Range includes both bounds. For step 6, gatesRowNumberInStep 1 gives
    /// 5.5–6, 2 to 4 gives 5–5.5, and 5 or more gives 4.5–5.
    /// </summary>
    public static float GetDistance(int levelStep, int gatesRowNumber, int gatesRowNumberInStep)
    {
        switch (levelStep)
        {
            case 0:
            case 1:
            case 2:
            case 3:
                return 7.5f;
            case 4:
                return (gatesRowNumberInStep <= 3 ? 7.5f : UnityEngine.Random.Range(7f, 7.5f));
            case 5:
                return (gatesRowNumberInStep <= 3 ? UnityEngine.Random.Range(6.5f, 7f) : UnityEngine.Random.Range(6f, 6.5f));
            case 6:
                return (gatesRowNumberInStep == 1 ? UnityEngine.Random.Range(5.5f, 6f) : gatesRowNumberInStep <= 4 ? UnityEngine.Random.Range(5f, 5.5f) : UnityEngine.Random.Range(4.5f, 5f));
            case 7:
                return (gatesRowNumberInStep <= 2 ? UnityEngine.Random.Range(4f, 4.5f) : UnityEngine.Random.Range(3.5f, 4f));
            default:
                // Steps above 7, and negative steps, land here. Integer Range(0, 4) yields 0–3, so
                // there is a one-in-four chance of 2.5–3.5; otherwise the value is 3.5–4.
                return (UnityEngine.Random.Range(0, 4) == 0 ? UnityEngine.Random.Range(2.5f, 3.5f) : UnityEngine.Random.Range(3.5f, 4f));
        }
    }
}
