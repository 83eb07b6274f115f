/*
 * Each method sends one named Unity Analytics custom event, packing its arguments into a fresh
 * dictionary keyed by parameter name; nothing is kept between calls.
 */
using System.Collections.Generic;
using UnityEngine.Analytics;

/// <summary>
/// The game's analytics events, each with its values.
/// </summary>
public static class AnalyticsColorShape
{
	public static void SendEventGameOver(int points, int coins, double gameTime)
	{
		// The keys repeat the argument names, so a game over of 12 points, 3 coins and 41.5
		// seconds arrives as points=12, coins=3, gameTime=41.5.
		Analytics.CustomEvent("gameOver", new Dictionary<string, object>
		{
			{ "points", points },
			{ "coins", coins },
			{ "gameTime", gameTime },
		});
	}

	public static void SendEventShare(bool isNewRecord, int points)
	{
		Analytics.CustomEvent("share", new Dictionary<string, object>
		{
			{ "isNewRecord", isNewRecord },
			{ "points", points },
		});
	}

	public static void SendEventRate(int stars)
	{
		Analytics.CustomEvent("rate", new Dictionary<string, object>
		{
			{ "stars", stars },
		});
	}

	public static void SendEventNoAdsPurchased()
	{
		Analytics.CustomEvent("noAdsPurchased", new Dictionary<string, object>());
	}

	public static void SendEventPurchasedTailSkin(string identifier)
	{
		Analytics.CustomEvent("purchasedTailSkin", new Dictionary<string, object>
		{
			{ "identifier", identifier },
		});
	}
}
