/*
 * Keeps the bag contents in one static list of id and count pairs shared by every RDBag.
 * CombineNet replaces that list with the server's entries, and the static helpers read it or
 * adjust counts locally.
 */
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace mivitia.VeldeTor
{ 
	public class RDBag : RD
	{	
		public RDBag()
		{

		}
		
		static public List<Ts> bagList = new List<Ts>();
		
		public override void CombineNet (DNet _data)
		{
			if(_data == null)	return;
			DNetBag dNetBag = (DNetBag)_data;
			if(dNetBag.ts == null)	return;
			
			bagList.Clear();
			foreach(Ts item in dNetBag.ts)
			{
				bagList.Add(item);
			}
			
		}
		
		/// <summary>
		/// Returns the RDItem from RDItem.GetById with count set to the bag's num for that id, or 0
		/// when the id is not in the bag.
		/// </summary>
		public static RDItem GetBagItem(int _id)
		{
			RDItem item = null;
			if(bagList == null || bagList.Count == 0){
				if(bagList == null)
					bagList = new List<Ts>();
				item = RDItem.GetById(_id);
				item.count = 0;
			}else{
			
				int bagItemCount = bagList.Count;
				for(int i = 0;i < bagItemCount;i++){
					if(bagList[i].id == _id){
						item = RDItem.GetById(bagList[i].id);
						item.count = bagList[i].num;
						break;
					}
				}
				if(item == null){
					item = RDItem.GetById(_id);
					item.count = 0;
				}
			}
			return item;
		}
		
		/// <summary>
		/// With _bool true adds _item.count to the matching entry or appends a new one; with false
		/// subtracts but stops at 0 (num 5 minus 8 gives 0) and does nothing when the id is absent.
		/// </summary>
		public static void SetBagDate(RDItem _item,bool _bool = true){
			if(_bool){
				bool boo = true;
				for(int i = 0;i < bagList.Count;i++){
					if(_item.id == bagList[i].id){
						bagList[i].num += _item.count;
						boo = false;
						break;
					}
				}
				if(boo){
					Ts items = new Ts();
					items.id = _item.id;
					items.num = _item.count;
					bagList.Add(items);
				}
			}else{
				for(int i = 0;i < bagList.Count;i++){
					if(_item.id == bagList[i].id){
						if(bagList[i].num - _item.count >= 0){
							bagList[i].num -= _item.count;
						}else{
							bagList[i].num = 0;
						}
						break;
					}
				}
			}
			
		}
		
		public static int GetBagItemNum(int _id)
		{
			int num = 0;
			for(int i = 0;i < bagList.Count;i++){
				if(_id == bagList[i].id){
					num = bagList[i].num;
					break;
				}
			}
			return num;
		}
	}
	
	public class DNetBag : DNet
	{
		public List<Ts> ts;
		
	}
	public class Ts
	{
		public int id;
		public int num;
		
	}
}
