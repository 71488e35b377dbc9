namespace mivitia.VeldeTor
{
	//回调 MDele.MCallbackResult 的结果
	public class RgResult
	{
	}
}
