/// <summary>
/// Record for one leaderboard reward: an id, the leaderboard type and category, a position, a
/// description, and payouts as int gold, double cash and an item id. Each is a get/set property
/// over a private field.
/// </summary>
public class LeaderboarRewardBO {
	public LeaderboarRewardBO() {
	}

	private int _id;

	public int id {
		get { return _id; }
		set { _id = value; }
	}
	
	private int _leaderboardType;

	public int leaderboardType {
		get { return _leaderboardType; }
		set { _leaderboardType = value; }
	}
	
	private int _Category;

	public int Category {
		get { return _Category; }
		set { _Category = value; }
	}
	
	private int _gold;

	public int gold {
		get { return _gold; }
		set { _gold = value; }
	}
	
	private int _position;

	public int position {
		get { return _position; }
		set { _position = value; }
	}
	
	/// <summary>
	/// This is the only reference-type field here, so it is null until set, while the number fields
	/// start at zero.
	/// </summary>
	private string _discription;

	public string discription {
		get { return _discription; }
		set { _discription = value; }
	}
	
	/// <summary>
	/// Cash is a double, while gold and itemid are ints.
	/// </summary>
	private double _cash;

	public double cash {
		get { return _cash; }
		set { _cash = value; }
	}
	
	private int _itemid;

	public int itemid {
		get { return _itemid; }
		set { _itemid = value; }
	}
}
