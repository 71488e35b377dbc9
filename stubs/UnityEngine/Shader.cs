// Stand-in for UnityEngine.Shader: a named shader (there are no shader programs).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static Dictionary<string, Shader> sShaders = new Dictionary<string, Shader>();

		public static Shader Find(string _name)
		{
			Shader tShader;
			if (!sShaders.TryGetValue(_name, out tShader))
			{
				tShader = new Shader();
				tShader.name = _name;
				sShaders[_name] = tShader;
			}
			return tShader;
		}
	}
}
