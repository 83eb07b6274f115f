using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Turns a finished run into its score: points are the gates passed, and each loot earns coins.
/// </summary>
public static class GameScoreComputer
{
	#region Constants

	const int coinsByCoinLoot = 1;
	const int coinsByDiamondLoot = 10;

	#endregion

	#region Public members

	/// <summary>
	/// Points above the player's record become the new record.
	/// </summary>
	public static GameScore Compute(int passedGates, List<Loot> loots, PlayerManager player)
	{
		int countCoinLoots = loots.Count(loot => loot.Type == Loot.LootType.Coin);
		int countDiamondLoots = loots.Count(loot => loot.Type == Loot.LootType.Diamond);
		int earnedCoinsForCoinLoots = countCoinLoots * coinsByCoinLoot;
		int earnedCoinsForDiamondLoots = countDiamondLoots * coinsByDiamondLoot;

		bool isNewRecord = passedGates > player.Record;
		if (isNewRecord)
			player.Record = passedGates;

		return new GameScore(passedGates, earnedCoinsForCoinLoots + earnedCoinsForDiamondLoots, earnedCoinsForCoinLoots, earnedCoinsForDiamondLoots, player.Record, isNewRecord, countCoinLoots, countDiamondLoots);
	}

	#endregion
}
