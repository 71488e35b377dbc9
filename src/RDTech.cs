namespace mivitia.VeldeTor
{
	//科技 (Dt.dTech), 客户端尚无读写
	public class RDTech
	{
	}
}
