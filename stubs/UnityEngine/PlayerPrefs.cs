// Stands in for UnityEngine.PlayerPrefs: small settings kept in a file in persistentDataPath, loaded on first use.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public sealed class PlayerPrefs
	{
		static Dictionary<string, object> sValues;

		/// <summary>
		/// Values live in one binary file under persistentDataPath, not in the registry or
		/// preference files Unity uses on each platform.
		/// </summary>
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.dat"); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (sValues != null) return sValues;
				sValues = new Dictionary<string, object>();
				if (!File.Exists(FilePath)) return sValues;
				using (BinaryReader tR = new BinaryReader(File.OpenRead(FilePath)))
				{
					for (int i = tR.ReadInt32(); i > 0; i--)
					{
						string tKey = tR.ReadString();
						char tKind = tR.ReadChar();
						sValues[tKey] = tKind == 'i' ? (object)tR.ReadInt32() : tKind == 'f' ? (object)tR.ReadSingle() : tR.ReadString();
					}
				}
				return sValues;
			}
		}

		public static int GetInt(string _key) { return GetInt(_key, 0); }
		public static int GetInt(string _key, int _defaultValue) { object tV; return Values.TryGetValue(_key, out tV) && tV is int ? (int)tV : _defaultValue; }
		public static float GetFloat(string _key) { return GetFloat(_key, 0f); }
		public static float GetFloat(string _key, float _defaultValue) { object tV; return Values.TryGetValue(_key, out tV) && tV is float ? (float)tV : _defaultValue; }
		public static string GetString(string _key) { return GetString(_key, ""); }
		public static string GetString(string _key, string _defaultValue) { object tV; return Values.TryGetValue(_key, out tV) && tV is string ? (string)tV : _defaultValue; }

		/// <summary>
		/// Each Set, DeleteKey and DeleteAll writes the file at once, while Unity keeps changes in
		/// memory until Save or quit.
		/// </summary>
		public static void SetInt(string _key, int _value) { Values[_key] = _value; Save(); }
		public static void SetFloat(string _key, float _value) { Values[_key] = _value; Save(); }
		public static void SetString(string _key, string _value) { Values[_key] = _value ?? ""; Save(); }
		public static bool HasKey(string _key) { return Values.ContainsKey(_key); }
		public static void DeleteKey(string _key) { if (Values.Remove(_key)) Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }

		public static void Save()
		{
			string tTmp = FilePath + ".tmp";
			using (BinaryWriter tW = new BinaryWriter(File.Create(tTmp)))
			{
				tW.Write(Values.Count);
				foreach (KeyValuePair<string, object> tPair in Values)
				{
					tW.Write(tPair.Key);
					if (tPair.Value is int) { tW.Write('i'); tW.Write((int)tPair.Value); }
					else if (tPair.Value is float) { tW.Write('f'); tW.Write((float)tPair.Value); }
					else { tW.Write('s'); tW.Write((string)tPair.Value); }
				}
			}
			if (File.Exists(FilePath)) File.Delete(FilePath);
			File.Move(tTmp, FilePath);
		}

		internal static void Reset() { sValues = null; }
	}
}
