/*
 * Plain holder for a fighter's name, gang id, level and selected character id; each property just
 * reads and writes its backing field with no checks.
 */
using UnityEngine;

public class fightersBo {

	private string _name;
	public string name
	{
	get { return  _name; }
	set { _name = value; }
	}
	
	private long gangId;
	public long GangId
	{
		get { return gangId; }
		set { gangId = value; }
	}
	
	private int _Level;
    public int Level
    {
        get { return _Level; }
        set { _Level = value; }
    }
	
	
   private int _selectedchracterId;
     public int selectedchracterId
    {
         get { return _selectedchracterId; }
         set { _selectedchracterId = value; }
    }

}
