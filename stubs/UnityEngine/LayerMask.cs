// Stand-in for UnityEngine.LayerMask: the project's layer names (Unity's built-in ones and the game's own).
namespace UnityEngine
{
	/// <summary>
	/// Layer names are fixed in this table, while Unity reads them from the project's tag and layer
	/// settings.
	/// </summary>
	public struct LayerMask
	{
		static readonly string[] sNames = new string[32];

		static LayerMask()
		{
			sNames[0] = "Default";
			sNames[1] = "TransparentFX";
			sNames[2] = "Ignore Raycast";
			sNames[4] = "Water";
			sNames[5] = "UI";
			sNames[8] = "Layer_UI";
			sNames[9] = "Layer_Scene";
			sNames[10] = "Layer_Scene_2";
			sNames[11] = "Layer_Unit";
		}

		int mMask;

		public int value { get { return mMask; } set { mMask = value; } }

		public static implicit operator int(LayerMask _mask) { return _mask.mMask; }
		public static implicit operator LayerMask(int _intVal) { LayerMask tMask = new LayerMask(); tMask.mMask = _intVal; return tMask; }

		public static int NameToLayer(string _layerName)
		{
			for (int i = 0; i < sNames.Length; i++) if (sNames[i] != null && sNames[i] == _layerName) return i;
			return -1;
		}

		public static string LayerToName(int _layer)
		{
			return _layer >= 0 && _layer < sNames.Length && sNames[_layer] != null ? sNames[_layer] : "";
		}
	}
}
