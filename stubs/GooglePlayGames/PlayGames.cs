// Plain stand-in for Google Play Games (sign-in and leaderboards are not rebuilt): serves the scores that Social.ReportScore kept.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public enum LeaderboardStart
	{
		TopScores,
		PlayerCentered
	}

	public enum LeaderboardCollection
	{
		Public,
		Social
	}

	public enum LeaderboardTimeSpan
	{
		Daily,
		Weekly,
		AllTime
	}

	public class LeaderboardScoreData
	{
		public IScore[] Scores;
	}
}

namespace GooglePlayGames
{
	using GooglePlayGames.BasicApi;

	public class PlayGamesPlatform
	{
		private sealed class Score : IScore
		{
			public long value { get; set; }
		}

		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

		// The board's scores, smallest first (the boards hold run times).
		public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
		{
			List<long> kept = Social.boards.TryGetValue(leaderboardId, out List<long> board) ? new List<long>(board) : new List<long>();
			kept.Sort();
			callback(new LeaderboardScoreData { Scores = kept.GetRange(0, Math.Min(rowCount, kept.Count)).ConvertAll(v => (IScore)new Score { value = v }).ToArray() });
		}

		public void ShowLeaderboardUI(string leaderboardId) => Debug.Log("Leaderboard: " + leaderboardId);
	}
}
