/// <summary>
/// An immutable result of one game: points, coins earned (total and split between coin and diamond
/// loots), the best record and whether it was beaten, and the loot counts. Fields are set only by
/// the constructor and read through getters. A default-constructed value has every number at zero
/// and IsNewRecord false.
/// </summary>
public struct GameScore {
	#region Constructor

	public GameScore(int points, int earnedCoins, int earnedCoinsForCoinLoots, int earnedCoinsForDiamondLoots, int bestRecord, bool isNewRecord, int countCoinLoots, int countDiamondLoots)
	{
		mPoints = points;
		mEarnedCoins = earnedCoins;
		mEarnedCoinsForCoinLoots = earnedCoinsForCoinLoots;
		mEarnedCoinsForDiamondLoots = earnedCoinsForDiamondLoots;
		mBestRecord = bestRecord;
		mIsNewRecord = isNewRecord;
		mCountCoinLoots = countCoinLoots;
		mCountDiamondLoots = countDiamondLoots;
	}

	#endregion

	#region Private members

	int mPoints;
	int mEarnedCoins;
	int mEarnedCoinsForCoinLoots;
	int mEarnedCoinsForDiamondLoots;
	int mBestRecord;
	bool mIsNewRecord;
	int mCountCoinLoots;
	int mCountDiamondLoots;

	#endregion

	#region Public members

	public int Points { get { return mPoints; } }
	public int EarnedCoins { get { return mEarnedCoins; } }
	public int EarnedCoinsForCoinLoots { get { return mEarnedCoinsForCoinLoots; } }
	public int EarnedCoinsForDiamondLoots { get { return mEarnedCoinsForDiamondLoots; } }
	public int BestRecord { get { return mBestRecord; } }
	public bool IsNewRecord { get { return mIsNewRecord; } }
	public int CountCoinLoots { get { return mCountCoinLoots; } }
	public int CountDiamondLoots { get { return mCountDiamondLoots; } }

	#endregion
}
