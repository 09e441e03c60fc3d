// Stand-in for the placement ad SDK ("PH content"): a content request for a placement is
// answered with no content, so nothing is ever shown.
using System;

public class PHContentRequest
{
	public event Action<PHContentRequest> NoContent;
	public readonly string placement;

	public PHContentRequest(string placement)
	{
		this.placement = placement;
	}

	public void Send()
	{
		if (NoContent != null)
			NoContent(this);
	}
}
