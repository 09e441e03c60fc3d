/*
 * Data holder for one leaderboard: its size limit, type, category, name, count, the user's
 * position and the total user count. It also keeps two gang lists, countdowns until the daily,
 * weekly and monthly periods end, a reward list for each period, and four percentile cut-offs.
 * Nothing here computes values: every member is a get/set property over its own field. Only the
 * reward lists and ListGang start non-null.
 */
using System;
using System.Collections;
using System.Collections.Generic;


public class LeaderBoard
{
	/// <summary>
	/// LimitSize starts at 0, and nothing in this class raises or enforces it.
	/// </summary>
	int _limitSize = 0;
	
	public int LimitSize {
		get { return _limitSize; }
		set { _limitSize = value; }
	}
	
	int _type;
	
	public int Type {
		get { return _type; }
		set { _type = value; }
	}
	
	/// <summary>
	/// Starts null. ListGang, by contrast, starts as an empty list.
	/// </summary>
	System.Collections.ArrayList _arrListOfGangBO;
	System.Collections.Generic.List<gangBO> _listGang = new System.Collections.Generic.List<gangBO>();
	
	int _leaderBoardCategory;
	string _name;
	int _count;
	int _UserPosition;
	double _totalUserCount;
	
	public System.Collections.ArrayList ArrListOfGangBO {
		get { return _arrListOfGangBO; }
		set { _arrListOfGangBO = value; }
	}
	
	public int leaderBoardCategory {
		get { return _leaderBoardCategory; }
		set { _leaderBoardCategory = value; }
	}
	
	public string name {
		get { return _name; }
		set { _name = value; }
	}
	public int count {
		get { return _count; }
		set { _count = value; }
	}
	
	public int UserPosition {
		get { return _UserPosition; }
		set { _UserPosition = value; }
	}




	
	public double TotalUserCount {
		get { return _totalUserCount; }
		set { _totalUserCount = value; }
	}

	public List<gangBO> ListGang {
		get { return _listGang; }
		set { _listGang = value; }
	}


	/// <summary>
	/// The three remaining-seconds fields are doubles that are set from outside; no timer here
	/// counts them down.
	/// </summary>
	double _WeeklyRemainingSeconds;
	
	public double WeeklyRemainingSeconds {
		get { return _WeeklyRemainingSeconds; }
		set { _WeeklyRemainingSeconds = value; }
	}
	
	double _dailyRemainingSeconds;
	
	public double dailyRemainingSeconds {
		get { return _dailyRemainingSeconds; }
		set { _dailyRemainingSeconds = value; }
	}
	
	double _MonthlyRemainingSeconds;
	
	public double MonthlyRemainingSeconds {
		get { return _MonthlyRemainingSeconds; }
		set { _MonthlyRemainingSeconds = value; }
	}
	
	List<LeaderboarRewardBO> _dilyRewardLeaderBoard;
	
	public List<LeaderboarRewardBO> dilyRewardLeaderBoard {
		get { return _dilyRewardLeaderBoard; }
		set { _dilyRewardLeaderBoard = value; }
	}
	
	List<LeaderboarRewardBO> _WeeklyRewardLeaderBoard;
	
	public List<LeaderboarRewardBO> WeeklyRewardLeaderBoard {
		get { return _WeeklyRewardLeaderBoard; }
		set { _WeeklyRewardLeaderBoard = value; }
	}
	
	List<LeaderboarRewardBO> _MonthlyRewardLeaderBoard;
	
	public List<LeaderboarRewardBO> MonthlyRewardLeaderBoard {
		get { return _MonthlyRewardLeaderBoard; }
		set { _MonthlyRewardLeaderBoard = value; }
	}

	/// <summary>
	/// Creates the three reward lists so that callers can add to them at once. ArrListOfGangBO is
	/// not created here and stays null.
	/// </summary>
	public LeaderBoard ()
	{
		WeeklyRewardLeaderBoard = new List<LeaderboarRewardBO>();
		dilyRewardLeaderBoard = new List<LeaderboarRewardBO>();
		MonthlyRewardLeaderBoard = new List<LeaderboarRewardBO>();
	}
	
	/// <summary>
	/// The Top percent cut-offs are longs that start at 0 until they are assigned.
	/// </summary>
	long _Top1Percent;
	
	public long Top1Percent {
		get { return _Top1Percent; }
		set { _Top1Percent = value; }
	}
	
	long _Top5Percent;
	
	public long Top5Percent {
		get { return _Top5Percent; }
		set { _Top5Percent = value; }
	}
	
	long _Top20Percent;
	
	public long Top20Percent {
		get { return _Top20Percent; }
		set { _Top20Percent = value; }
	}
	
	long _Top50Percent;
	
	public long Top50Percent {
		get { return _Top50Percent; }
		set { _Top50Percent = value; }
	}
}
