/*
 * Serializable weapon entry with id, name, count, type, prices and discount.
 */
using System;

[Serializable]
public class WeaponInfo:ICloneable
{
    public long id;
    public string name;
    public double count;
    public int type;
	public int cash_god;

	public double buyingAmount;
	
	public int discount;
	public double discountedbuyingAmount;
	
    /// <summary>
    /// Clone and ShallowCopy both use MemberwiseClone, so fields are copied one by one and the name
    /// string reference is shared.
    /// </summary>
    public Object Clone()
        {
            return MemberwiseClone();
        }

        public WeaponInfo ShallowCopy()
    {
        return (WeaponInfo)this.MemberwiseClone();
    }
        
    public override string ToString()
    {
        return "id:" + id + "\tname:" + name;
    }
}
