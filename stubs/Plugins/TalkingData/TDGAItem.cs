// Stand-in for the TalkingData game analytics item events (TDGAItem): records nothing.
public class TDGAItem
{
	public static void OnPurchase(string _item, int _itemNumber, double _priceInVirtualCurrency)
	{
	}

	public static void OnUse(string _item, int _itemNumber)
	{
	}
}
