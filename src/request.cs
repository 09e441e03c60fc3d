/*
 * Holds call parameters as a string-to-object dictionary that the constructor creates, so callers
 * can add entries right away.
 */
using System.Collections.Generic;

public class request
{
	public Dictionary<string , object> call_params;
	public request()
	{
		call_params = new Dictionary<string, object>();
	}
}
