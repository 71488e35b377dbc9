// Stand-in for the TalkingData game analytics currency events (TDGAVirtualCurrency): records nothing.
public class TDGAVirtualCurrency
{
	public static void OnChargeRequest(string _orderId, string _iapId, double _currencyAmount, string _currencyType, int _virtualCurrencyAmount, string _paymentType)
	{
	}

	public static void OnChargeSuccess(string _orderId)
	{
	}

	public static void OnReward(int _virtualCurrencyAmount, string _reason)
	{
	}
}
