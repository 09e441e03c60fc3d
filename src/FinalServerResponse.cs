/*
 * Wraps one respons object. The constructor creates it and gives it an empty string-to-string
 * Response dictionary, so a new instance has Response ready until ServerResponse is replaced.
 */
using System.Collections.Generic;

public class FinalServerResponse
{
	private respons _ServerResponse;
	
	public FinalServerResponse ()
	{
		_ServerResponse=new respons();
		_ServerResponse.Response=new Dictionary<string, string>();
	}
	public respons ServerResponse{
		get{
			return _ServerResponse;
		}
		set{
			_ServerResponse=value;
		}
	}
}
