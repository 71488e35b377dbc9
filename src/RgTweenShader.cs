/*
 * Tweens one float shader property across a list of materials, writing the same value to each one
 * every frame. Begin reads the start value from the first material and copies the list. A zero or
 * negative duration applies the end value at once and disables the tween.
 */
using System.Collections.Generic;
using UnityEngine;

namespace mivitia.VeldeTor
{
	// 一组材质的一个浮点属性的渐变(如模型淡入淡出的 _AlphaTweenFactor)
	public class RgTweenShader : UITweener
	{
		public float from;
		public float to;
		public string property = string.Empty;

		/// <summary>
		/// Holds references to the same material objects; only the list is separate from the
		/// caller's.
		/// </summary>
		List<Material> mMaterials = new List<Material>();

		protected override void OnUpdate(float _factor, bool _isFinished)
		{
			float tValue = Mathf.Lerp(from, to, _factor);
			for (int i = 0; i < mMaterials.Count; i++)
			{
				// Materials destroyed during the tween compare equal to null and are skipped.
				if (mMaterials[i] != null)
				{
					mMaterials[i].SetFloat(property, tValue);
				}
			}
		}

		//从第一个材质的当前值渐变到 _to
		public static RgTweenShader Begin(GameObject _go, float _duration, List<Material> _materials, string _property, float _to)
		{
			RgTweenShader tComp = Begin<RgTweenShader>(_go, _duration);
			tComp.mMaterials = new List<Material>(_materials);
			tComp.property = _property;
			// An empty list starts at 0; otherwise only the first material's value is read, even
			// if the others differ.
			tComp.from = _materials.Count > 0 ? _materials[0].GetFloat(_property) : 0f;
			tComp.to = _to;
			if (_duration <= 0f)
			{
				// Samples at factor 1 so the end value is written immediately.
				tComp.Sample(1f, true);
				tComp.enabled = false;
			}
			return tComp;
		}
	}
}
