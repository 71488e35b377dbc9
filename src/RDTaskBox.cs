namespace mivitia.VeldeTor
{
	//副本翻牌宝箱的奖励 (taskbox), 与 receive 同形
	public class RDTaskBox : RDReceive
	{
	}
}
