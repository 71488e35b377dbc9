// Stand-in for the TalkingData game analytics mission events (TDGAMission): records nothing.
public class TDGAMission
{
	public static void OnBegin(string _missionId)
	{
	}

	public static void OnCompleted(string _missionId)
	{
	}

	public static void OnFailed(string _missionId, string _cause)
	{
	}
}
