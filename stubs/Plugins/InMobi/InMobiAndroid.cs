// Stand-in for the InMobi ad SDK's Android bridge (InMobiAndroid): records nothing.
public class InMobiAndroid
{
	/// <summary>
	/// Empty here; the InMobi SDK starts up with this call.
	/// </summary>
	public static void init(string _appId, object _params)
	{
	}
}
