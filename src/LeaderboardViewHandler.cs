using UnityEngine;
using System.Collections.Generic;
using GenericMenus;

/// <summary>
/// The leaderboard screen: the top gangs with their rewards, the player's place, the time left in
/// the period and the leaderboard news.
/// </summary>
public class LeaderboardViewHandler : GM_UIView {

	[SerializeField] ScoreBoxScript[] topRows;
	[SerializeField] TextMesh timeLeft, userPosition, newsText;

	LeaderBoard cachedBoard;
	List<LeaderBoardNewsBo> cachedNews;
	int rowCount;
	double remainingSeconds;

	/// <summary>
	/// Fills count rows from the board's ranked gangs; each row's icon is the gang's selected
	/// character and its prize the reward for that position.
	/// </summary>
	public void SetupLeaderboard(LeaderBoard board, double seconds, List<LeaderboarRewardBO> rewards, int count, List<LeaderBoardNewsBo> news) {
		cachedBoard = board;
		cachedNews = news;
		rowCount = count;
		remainingSeconds = seconds;

		for(int i = 0; i < topRows.Length; i++) {
			bool hasGang = i < count && i < board.ListGang.Count;
			topRows[i].gameObject.SetActive(hasGang);
			if(hasGang) {
				gangBO gang = board.ListGang[i];
				LeaderboarRewardBO reward = rewards.Find(r => r.position == i + 1);
				topRows[i].setScoreBox(gang.selectedchracterId, (i + 1) + ". " + gang.name, reward != null ? reward.gold + " Gold" : "");
			}
		}
		userPosition.text = "Your Rank: " + board.UserPosition + " of " + board.TotalUserCount;

		string lines = string.Empty;
		foreach(LeaderBoardNewsBo n in news) {
			lines += n.news + "\n";
		}
		newsText.text = lines.TrimEnd('\n');
	}

	/// <summary>
	/// The monthly board again; without a loaded board it says so.
	/// </summary>
	public void OnMonthlyPressed() {
		if(cachedBoard != null) {
			SetupLeaderboard(cachedBoard, cachedBoard.MonthlyRemainingSeconds, cachedBoard.MonthlyRewardLeaderBoard, rowCount, cachedNews);
		}
		else {
			for(int i = 0; i < topRows.Length; i++) {
				topRows[i].gameObject.SetActive(false);
			}
			userPosition.text = "Leaderboard not available";
			timeLeft.text = string.Empty;
		}
	}

	void Update() {
		if(cachedBoard == null)
			return;
		remainingSeconds = System.Math.Max(0, remainingSeconds - Time.deltaTime);
		System.TimeSpan t = System.TimeSpan.FromSeconds(remainingSeconds);
		timeLeft.text = t.Days + "D " + t.Hours.ToString("00") + ":" + t.Minutes.ToString("00") + ":" + t.Seconds.ToString("00");
	}
}
