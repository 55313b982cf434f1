// Stand-in for Unity's Social API on its own local platform: sign-in succeeds, achievements are kept
// in memory and handed back.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface IAchievement
	{
		string id { get; }
		double percentCompleted { get; }
	}
}

namespace UnityEngine
{
	public class LocalUser
	{
		public bool authenticated;
		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			Debug.Log("Social: local user signed in");
			callback(true);
		}
	}

	public static class Social
	{
		class Achievement : IAchievement
		{
			public string id { get; set; }
			public double percentCompleted { get; set; }
		}

		static readonly Dictionary<string, Achievement> achievements = new Dictionary<string, Achievement>();
		/// <summary>
		/// Here this is a settable field of a concrete class, whereas Unity's Social.localUser is a
		/// read-only property typed as ILocalUser.
		/// </summary>
		public static LocalUser localUser = new LocalUser();

		public static void LoadAchievements(Action<IAchievement[]> callback)
		{
			callback(new List<Achievement>(achievements.Values).ToArray());
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			achievements[achievementID] = new Achievement { id = achievementID, percentCompleted = progress };
			callback(true);
		}
	}
}
