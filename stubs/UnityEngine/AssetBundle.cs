// Stands in for UnityEngine.AssetBundle: holds the downloaded bytes; LoadAll gives them as one TextAsset, other loads a blank placeholder.
using System;
using System.IO;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		byte[] mBytes;

		internal AssetBundle(byte[] _bytes, string _url)
		{
			mBytes = _bytes;
			mName = Path.GetFileNameWithoutExtension(new Uri(_url).AbsolutePath);
		}

		public Object[] LoadAll() { return new Object[] { new TextAsset(mBytes, mName) }; }
		public Object Load(string _name) { return Load(_name, typeof(Object)); }
		public Object Load(string _name, Type _type) { return Resources.Placeholder(_name, _type); }
		/// <summary>
		/// Flag ignored; Unity's true destroys loaded assets.
		/// </summary>
		public void Unload(bool _unloadAllLoadedObjects) { mBytes = new byte[0]; mDestroyed = true; }
	}
}
