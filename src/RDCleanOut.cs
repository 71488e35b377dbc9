/*
 * Wraps a DNetCleanOut payload: CombineNet keeps its ts list by reference, and each entry pairs an
 * integer coid with a DNetReceive.
 */
using System.Collections.Generic;
using UnityEngine;

namespace mivitia.VeldeTor {
public class RDCleanOut : RD{
	
	public List<Ts> ts;
	
	public override void CombineNet(DNet _data)
	{
		if(_data == null)return;
		DNetCleanOut obj = (DNetCleanOut)_data;
		ts=obj.ts;
	
	}
	
	public class Ts
	{
		public int coid;
		public DNetReceive receive;               
	}  
}

public class DNetCleanOut : DNet
{
	public List<RDCleanOut.Ts> ts;
}

}
