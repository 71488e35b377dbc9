/*
 * Returns a component from the view's GameObject, or null for a view that isn't an RgView or has
 * no GameObject.
 */
using UnityEngine;

namespace mivitia.VeldeTor
{
	// 界面元素的根: 取元素 GameObject 上的组件
	public abstract class RgIView
	{
		public T GetComponent<T>() where T : Component
		{
			RgView tView = this as RgView;
			if (tView == null || tView.go == null)
			{
				return null;
			}
			return tView.go.GetComponent<T>();
		}
	}
}
