// Stand-in for the MiniJSON helper shipped with the ShareSDK Unity plugin, writing with Newtonsoft.Json.
using Newtonsoft.Json;

public class MiniJSON
{
	public static string jsonEncode(object _json)
	{
		return JsonConvert.SerializeObject(_json);
	}
}
