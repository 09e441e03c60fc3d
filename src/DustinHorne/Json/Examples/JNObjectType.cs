namespace DustinHorne.Json.Examples
{
	// Which model class a sample object is
	public enum JNObjectType
	{
		BaseClass,
		SubClass
	}
}
