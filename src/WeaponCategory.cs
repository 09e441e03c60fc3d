/*
 * Groups weapon lists and slot lists by string key; the constructor creates both dictionaries
 * empty, so adds work on a fresh object.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class WeaponCategory
{
	public Dictionary<string, List<WeaponInfo>> weaponList;
             
    public Dictionary<string,List<slotsBo>> slotsList;
	
    public WeaponCategory(){
		this.weaponList = new Dictionary<string, List<WeaponInfo>>();
        this.slotsList = new Dictionary<string, List<slotsBo>>();
	}
}
