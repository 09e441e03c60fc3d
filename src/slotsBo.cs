/// <summary>
/// Record for one slot: an item id, a long gang id, a record id, a slot number and an item name,
/// each behind a get/set property.
/// </summary>
public class slotsBo {
	public slotsBo() {
	}

	private int _itemId;

	public int itemId {
		get { return _itemId; }
		set { _itemId = value; }
	}

	private long _gangId;

	public long gangId {
		get { return _gangId; }
		set { _gangId = value; }
	}

	private int _Id;

	public int Id {
		get { return _Id; }
		set { _Id = value; }
	}

	private int _slot;

	public int slot {
		get { return _slot; }
		set { _slot = value; }
	}

	/// <summary>
	/// The name is null until assigned; the numeric fields default to zero.
	/// </summary>
	private string _Itemname;

	public string Itemname {
		get { return _Itemname; }
		set { _Itemname = value; }
	}
}
