// Stand-in for UnityEngine.AddComponentMenu (an editor menu entry: kept, unused at run time).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public readonly string mMenuName;

		public AddComponentMenu(string _menuName) { mMenuName = _menuName; }
	}
}
