// Stand-in for the TalkingData game analytics account (TDGAAccount): records nothing.
public class TDGAAccount
{
	public static TDGAAccount SetAccount(string _accountId)
	{
		return new TDGAAccount();
	}

	public void SetAccountName(string _accountName)
	{
	}

	public void SetLevel(int _level)
	{
	}

	public void SetGameServer(string _gameServer)
	{
	}
}
