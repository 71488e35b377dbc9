// Stands in for UnityEngine.Resources: the art is missing, so a load gives a blank placeholder of the asked type, named after the path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;

namespace UnityEngine
{
	public sealed class Resources
	{
		static Dictionary<string, Object> sLoaded = new Dictionary<string, Object>();

		public static Object Load(string _path) { return Load(_path, typeof(Object)); }
		public static Object Load(string _path, Type _type)
		{
			string tKey = _type.FullName + ":" + _path;
			Object tAsset;
			// Unity returns null for a path with no asset; here every load gives a placeholder,
			// kept per type and path for later loads.
			if (!sLoaded.TryGetValue(tKey, out tAsset) || !tAsset) sLoaded[tKey] = tAsset = Placeholder(_path, Path.GetFileName(_path), _type);
			return tAsset;
		}
		public static Object LoadAssetAtPath(string _assetPath, Type _type) { return Load(_assetPath, _type); }
		public static ResourceRequest LoadAsync(string _path, Type _type)
		{
			// Returned already done, with progress 1 and the asset loaded; Unity's request
			// finishes over later frames.
			return new ResourceRequest { mAsset = Load(_path, _type), mProgress = 1f, mIsDone = true };
		}
		public static void UnloadAsset(Object _assetToUnload)
		{
			foreach (KeyValuePair<string, Object> tPair in new List<KeyValuePair<string, Object>>(sLoaded))
			{
				if (ReferenceEquals(tPair.Value, _assetToUnload)) sLoaded.Remove(tPair.Key);
			}
		}
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { mProgress = 1f, mIsDone = true }; }

		static List<string[]> sPrefabs;

		// 预制体(GameObject，或预制体上的组件)不在场景里；其它类型是一个空白对象
		internal static Object Placeholder(string _name, Type _type) { return Placeholder(_name, _name, _type); }
		static Object Placeholder(string _path, string _name, Type _type)
		{
			if (_type == typeof(Object) || _type == typeof(GameObject))
			{
				GameObject tGo = new GameObject(_name, true);
				foreach (string[] tPrefab in Prefabs())
				{
					if (_path.StartsWith(tPrefab[0])) tGo.AddComponentInternal(AndroidJavaObject.FindClass(tPrefab[1]), false);
				}
				return tGo;
			}
			if (typeof(Component).IsAssignableFrom(_type)) return new GameObject(_name, true).AddComponentInternal(_type, false);
			Object tObj;
			try { tObj = (Object)Activator.CreateInstance(_type, true); }
			catch (MissingMethodException) { tObj = (Object)FormatterServices.GetUninitializedObject(_type); }
			tObj.mName = _name;
			return tObj;
		}

		// The game's prefabs are missing with the art: Resources.txt beside the program names, per path prefix, the component each prefab holds.
		static List<string[]> Prefabs()
		{
			if (sPrefabs != null) return sPrefabs;
			sPrefabs = new List<string[]>();
			string tFile = Application.dataPath + "/Resources.txt";
			if (!File.Exists(tFile)) return sPrefabs;
			foreach (string tLine in File.ReadAllLines(tFile))
			{
				string[] tParts = tLine.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (tParts.Length == 2 && !tLine.StartsWith("#")) sPrefabs.Add(tParts);
			}
			return sPrefabs;
		}

		internal static void Reset() { sLoaded.Clear(); }
	}
}
