// Stand-in for UnityEngine.RequireComponent.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type mType;

		public RequireComponent(Type _requiredComponent) { mType = _requiredComponent; }
	}
}
