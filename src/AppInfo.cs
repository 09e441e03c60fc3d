/// <summary>
/// Plain holder of app metadata: an id, a type, the latest build number, a market URL, and text
/// fields for an update flag, an alert message and a reset-lists flag. Every field is reached
/// through a get/set property that stores the value without checks.
/// </summary>
public class AppInfo
{
	private int _appId;
	private int _appType;
	private int _latestBuildNumber;
	private string appURL;
	private string _isUpdateAvailable;
	private string _alertMessage;
	private string _clearList;
	
	/// <summary>
	/// Sets the three ints to zero and the URL to empty; the three string fields are not set here,
	/// so they stay null until assigned.
	/// </summary>
	public AppInfo ()
	{
		appId=0;
		_appType=0;
		_latestBuildNumber=0;
		appURL=string.Empty;
	}

	public int appId{
		get{
			return _appId;
		}
		set{
			_appId=value;
		}
	}
	
	public int appType{
		get{
			return _appType;
		}
		set{
			_appType=value;
		}
	}
	
	public int latestBuildNumber{
		get{
			return _latestBuildNumber;
		}
		set{
			_latestBuildNumber=value;
		}
	}
	
	public string marketURL{
		get{
			return appURL;
		}
		set{
			appURL=value;
		}
	}
	
	/// <summary>
	/// The flag is kept as a string; nothing in this class limits which text it holds.
	/// </summary>
	public  string isUpdateAvailable{
		get{
			return _isUpdateAvailable;
		}
		set{
			_isUpdateAvailable=value;
		}
	}
	
	public string message{
		get{
			return _alertMessage;
		}
		set{
			_alertMessage=value;
		}
	}

	public string isResetLocalLists{
		get{
			return _clearList;
		}
		set{
			_clearList=value;
		}
	}
}
