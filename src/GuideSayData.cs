/*
 * Plain data holder for one guide dialogue line: two ids, text, sound name, face ids and two tween
 * flags.
 */
using UnityEngine;

namespace mivitia.VeldeTor
{
	public class GuideSayData
	{
		#region attributes
		public int leftId;
		public int rightId;
		public string sayStr;
		public string soundName;
		public bool whoSay;
		public int leftFaceId;
		public int rightFaceId;
		public bool isLeftTween;
		public bool isRightTween;
		#endregion
	}
}
