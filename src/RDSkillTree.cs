namespace mivitia.VeldeTor
{
	//技能树 (Dt.dSkillTree), 客户端尚无读写
	public class RDSkillTree
	{
	}
}
