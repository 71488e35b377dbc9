namespace mivitia.VeldeTor
{
	//式神的一个技能, RDSkill.GetCombineNet 按 id 读技能表
	public class DNetSkill : DNet
	{
		public int id;
		public int lv;
	}
}
