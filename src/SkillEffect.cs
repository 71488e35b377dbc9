/*
 * Tracks the stacks of a layered status. Create starts at one layer, and each UpdateLayers hands
 * ownership to the latest skill property and adds to an uncapped count. GetLayers reports that
 * count capped at MAX_LAYERS.
 */
using UnityEngine;

namespace mivitia.VeldeTor
{
	// 叠加型状态(灼烧, 破甲, 致盲): 层数与当前持有者(最近一次叠加的技能属性)
	public class SkillEffect
	{
		public enum Kind
		{
			Undefined,
			Burning,
			Sunder,
			Blinding,
			Frozen,
			Dizzing,
		}

		public const int MAX_LAYERS = 5;

		public Kind kind;
		public SkillProperty owner;
		public int unlimitedLayers;//叠加的总次数(不封顶)
		public int layersOffset;//最近一次增加的层数

		private SkillEffect() { }

		public static SkillEffect Create(SkillProperty _owner, Kind _kind)
		{
			SkillEffect t = new SkillEffect();
			t.kind = _kind;
			t.owner = _owner;
			t.unlimitedLayers = 1;
			t.layersOffset = 1;
			return t;
		}

		public void UpdateLayers(SkillProperty _owner, int _add)
		{
			owner = _owner;
			unlimitedLayers += _add;
			// Keeps only the latest increment, not a running sum.
			layersOffset = _add;
		}

		public int GetLayers()
		{
			// Example: 7 stacks report as 5.
			return Mathf.Min(unlimitedLayers, MAX_LAYERS);
		}
	}
}
