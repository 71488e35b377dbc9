/*
 * Holds a list of blocks, each with an id, star count and progress string.
 */
using System.Collections.Generic;
using UnityEngine;

namespace mivitia.VeldeTor {
	public class MCmb {
		public class MBlocks{

			public int id;
			public int star;
			public string progress;

		}
		public List <MBlocks> blocks;//公会整体状态
	}
}
