// Stands in for UnityEngine.TextAsset: a text or binary file asset.
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal byte[] mBytes = new byte[0];

		public TextAsset() { }
		internal TextAsset(byte[] _bytes, string _name) { mBytes = _bytes; mName = _name; }

		public byte[] bytes { get { return mBytes; } }
		public string text { get { return Encoding.UTF8.GetString(mBytes); } }
	}
}
