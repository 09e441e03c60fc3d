/*
 * Record for one leaderboard news item: ids for the item, the gang and a linked item, a sent
 * marker, a title and text, a timestamp, and gold and cash amounts. Each value sits in a private
 * field behind a get/set property that has no checks.
 */
using System;

public class LeaderBoardNewsBo{
	public LeaderBoardNewsBo() {
	}

	private int _id;

	public int id {
		get { return _id; }
		set { _id = value; }
	}
	
	private int _gangid;

	public int gangid {
		get { return _gangid; }
		set { _gangid = value; }
	}
	
	
	private int _sent;

	public int sent {
		get { return _sent; }
		set { _sent = value; }
	}
	
	private string _news;

	public string news {
		get { return _news; }
		set { _news = value; }
	}
	
	/// <summary>
	/// A DateTime is a struct, so until it is assigned it holds DateTime.MinValue rather than null.
	/// </summary>
	private DateTime _datetime;

	public DateTime datetime {
		get { return _datetime; }
		set { _datetime = value; }
	}
	
	private int _gold;

	public int gold {
		get { return _gold; }
		set { _gold = value; }
	}
	
	private double _cash;

	public double cash {
		get { return _cash; }
		set { _cash = value; }
	}
	
	/// <summary>
	/// The category is stored as a double, while the other ids and counts are ints.
	/// </summary>
	private double _newscategory;

	public double newscategory {
		get { return _newscategory; }
		set { _newscategory = value; }
	}
	
	private string _newsTitle;

	public string newsTitle {
		get { return _newsTitle; }
		set { _newsTitle = value; }
	}
	
	/// <summary>
	/// Like the other ints, itemid reads 0 until it is set.
	/// </summary>
	private int _itemid;

	public int itemid {
		get { return _itemid; }
		set { _itemid = value; }
	}
}
