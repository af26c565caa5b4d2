// Plain stand-in for Unity's Social API (the sign-in and leaderboard service is not rebuilt): a local user who signs in at once, and boards kept in memory.
using System;
using System.Collections.Generic;

namespace UnityEngine.SocialPlatforms
{
	public interface IScore
	{
		long value { get; }
	}

	public interface ILeaderboard
	{
		string id { get; }
		IScore[] scores { get; }
	}

	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public class GameCenterPlatform
	{
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		private sealed class LocalUser : ILocalUser
		{
			public bool authenticated { get; set; }
			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				callback(true);
			}
		}

		// The scores reported to each board, kept while signed in.
		internal static readonly Dictionary<string, List<long>> boards = new Dictionary<string, List<long>>();
		public static ILocalUser localUser { get; private set; } = new LocalUser();
		// Signs the local user out and forgets the boards (for a host that starts afresh).
		public static void Reset()
		{
			localUser = new LocalUser();
			boards.Clear();
		}
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (localUser.authenticated)
			{
				if (!boards.ContainsKey(board))
				{
					boards[board] = new List<long>();
				}
				boards[board].Add(score);
			}
			callback(localUser.authenticated);
		}
	}
}
