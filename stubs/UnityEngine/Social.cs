// Stand-in for the platform's sign-in, achievements and leaderboards (Social), and for Unity
// Analytics: a plain stand-in that signs in at once and prints what the platform would show.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }

		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public bool authenticated { get; set; }

			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				callback(true);
			}
		}

		static LocalUser mLocalUser = new LocalUser();

		public static ILocalUser localUser
		{
			get { return mLocalUser; }
		}

		/// <summary>
		/// Answers whether the report reached the platform: only a signed-in player's does.
		/// </summary>
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (mLocalUser.authenticated)
				Console.WriteLine("[Social] achievement " + achievementID + " at " + progress + "%");
			callback(mLocalUser.authenticated);
		}

		public static void ShowAchievementsUI()
		{
			Console.WriteLine("[Social] shows the achievements");
		}

		public static void ShowLeaderboardUI()
		{
			Console.WriteLine("[Social] shows the leaderboards");
		}

		internal static void Reset()
		{
			mLocalUser = new LocalUser();
		}
	}
}

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Console.WriteLine("[Analytics] " + customEventName + " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)));
		}
	}
}
