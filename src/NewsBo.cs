/*
 * Plain serializable holders for news events: NewsBO carries one event's ids, texts, type, date
 * and initiator details, and NewsList wraps a list of them as NewsListArray.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class NewsBO {

    public int NewsId { get; set; }
    public long GangId { get; set; }
    public string Evnt { get; set; }
    public string Result { get; set; }
    /// <summary>
    /// An unset EventDate reads as DateTime.MinValue.
    /// </summary>
    public DateTime EventDate { get; set; }
	public long InitiatorId { get; set; }
    public string InitiatorName { get; set; }
    public int Type { get; set; } 
	public string EventBefore { get; set; }
		
	private int _initiatorcharacterId;
	public int initiatorcharacterId
	{
	get { return  _initiatorcharacterId; }
	set { _initiatorcharacterId = value; }
	}

	/// <summary>
	/// Backing field for EventBeforeMinutes; being a double, it can hold fractional minutes such as
	/// 2.5.
	/// </summary>
	private double eventBeforeMinutes;
	public double EventBeforeMinutes
	{
		get { return eventBeforeMinutes; }
		set { eventBeforeMinutes = value; }
	} 
}

[System.Serializable]
public class NewsList
{
    public List<NewsBO> NewsListArray
    {
        get; set; 
    }
}
