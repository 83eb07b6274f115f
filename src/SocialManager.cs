using UnityEngine;

/// <summary>
/// Leaderboards and achievements on the platform the player is signed in to.
/// </summary>
public static class SocialManager
{
	/// <summary>
	/// False when the player is not signed in.
	/// </summary>
	public static bool ShowLeaderboards()
	{
		if (!Social.localUser.authenticated)
			return false;

		Social.ShowLeaderboardUI();
		return true;
	}

	/// <summary>
	/// Reports the achievement complete; once the platform confirms it, the player keeps it and it
	/// is not sent again.
	/// </summary>
	public static void UnlockAchievement(string achievementId)
	{
		Social.ReportProgress(achievementId, 100.0, success =>
		{
			if (success)
				Singleton<PlayerManager>.Instance.AchievementUnlocked(achievementId);
		});
	}
}
