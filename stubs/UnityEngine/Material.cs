// Stand-in for UnityEngine.Material: a shader and the property values set on it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Shader shader;
		Dictionary<string, float> mFloats = new Dictionary<string, float>();

		public Material(Shader _shader) { shader = _shader; }

		public Material(Material _source)
		{
			shader = _source.shader;
			name = _source.name;
			mFloats = new Dictionary<string, float>(_source.mFloats);
		}

		public void SetFloat(string _propertyName, float _value) { mFloats[_propertyName] = _value; }

		public float GetFloat(string _propertyName)
		{
			float tValue;
			// Unset properties read 0 here; Unity gives the shader's default value.
			return mFloats.TryGetValue(_propertyName, out tValue) ? tValue : 0f;
		}
	}
}
