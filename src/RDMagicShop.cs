/*
 * Holds shop state as sent by the server: a product list, unlock entries, time and g. Each product
 * can expose its rune, unit or reel item as local records.
 */
using System.Collections.Generic;
using UnityEngine;
using Mono.Data.Sqlite;
namespace mivitia.VeldeTor
{
	/// <summary>
	/// 黑市商店RD
	/// </summary>
	public class RDMagicShop
	{
		public List<RDMagicProduct> magicProductList = new List<RDMagicProduct>();
		public List<RDUnlock> unlockList = new List<RDUnlock>();
		public int time;
		public int g; //当前G
	}

	public class RDMagicProduct
	{
		public int i;
		public int kind;
		public int flag;
		public int costsilver;
		public int ctype;
		public DNetRune crb;
		public DNetUnit ccb;
		public int num;
		public int reel;
		/// <summary>
		/// Builds a new RDRune from crb on every read without caching it, so each caller gets a
		/// separate object; the result is null when crb is null.
		/// </summary>
		public RDRune rdcrb
		{
			get{
				RDRune rune = null;
				if(crb != null)
				{
					rune  = RD.Create<RDRune>(crb);
				}
				return rune;
			}
		}
		public RDUnit rdccb
		{
			get{
				RDUnit unit = null;
				if(ccb != null)
				{
					unit = RD.Create<RDUnit>(ccb);
				}
				return unit;
			}
		}
		/// <summary>
		/// 充装物品的RDItem
		/// </summary>
		/// <value>The reel icon item.</value>
		public RDItem reelIconItem
		{
			get{
				RDItem itemRD = null;
				// A reel of 0 means no reel item and gives null, while other ids go through the
				// RDItem cache.
				if(reel != 0)
				{
					itemRD = RDItem.GetById(reel);
				}
				return itemRD;
			}
		}
	}

	public class RDUnlock
	{
		public int g;
		public int s;
	}

	public class DNetMagicShop
	{
		public List<RDMagicProduct> ts;
		
		public List<RDUnlock> fs;
		public int time;
		public int g;
	}
}
