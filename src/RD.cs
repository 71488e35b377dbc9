/*
 * Base for records rebuilt from network payloads: Create<T> makes an empty T and lets its
 * CombineNet copy data out of a DNet object, as RDAllTask does for its three task groups.
 */
using System;

namespace mivitia.VeldeTor {
	[Serializable]
	public abstract class RD
	{
		public abstract void CombineNet(DNet _obj);
		
		public static T Create<T>(DNet _data) where T:RD,new()
		{
			 T t = new T();
	        t.CombineNet(_data);
	        return t;
		}
		
		public static void InitAllDB()
		{
			RDPetMoney.InitAll ();
			RDTask.InitAll ();
		}
		
		public T Clone <T>() where T :RD
		{
			T t = (T)UtilG.Clone(this);
			return t; 
		}
		
	}
	
	public abstract class DNet
	{
		
	}
	
	/// 所有任务信息
	
	public class RDAllTask : RD
	{
		
		public RDTask	daily;
		public RDTask	challenge;
		public RDTask	honor;
		
		/// <summary>
		/// A null payload leaves the three fields unchanged; otherwise it must be a DNetAllTask,
		/// and each group is built through RD.Create&lt;RDTask&gt;.
		/// </summary>
		public override void CombineNet(DNet _data)
		{
			if(_data == null)return;
			DNetAllTask obj = (DNetAllTask)_data;
			
			daily = RD.Create <RDTask>(obj.daily);
			challenge = RD.Create <RDTask>(obj.challenge);
			honor = RD.Create <RDTask>(obj.honor);
			
		}
	}
	
	public class DNetAllTask : DNet
	{
		public DNetTask daily;
		public DNetTask challenge;
		public DNetTask honor;
	}
}
