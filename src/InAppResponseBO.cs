/// <summary>
/// Public-field container for an in-app result: a long id, a status string, a gold count and a cash
/// amount as a double.
/// </summary>
public class InAppResponseBO
{
	public long gangId;
	
	public string status;
	
	public int gold;
	
	public double CashInHand;

	public InAppResponseBO ()
	{
	}
}
