// Stand-in for the TalkingData game analytics SDK (TalkingDataGA): records nothing.
public class TalkingDataGA
{
	public static void OnStart(string _appId, string _channelId)
	{
	}

	public static void OnEnd()
	{
	}
}
