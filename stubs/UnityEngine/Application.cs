// Stands in for UnityEngine.Application: paths, player settings, Quit and the scene loads of the stand-in player (Engine).
using System;
using System.IO;

namespace UnityEngine
{
	public sealed class Application
	{
		internal static string sPersistentDataPath;

		public static string persistentDataPath
		{
			get
			{
				if (sPersistentDataPath == null)
				{
					string tDir = Environment.GetEnvironmentVariable("RG_DATA");
					if (string.IsNullOrEmpty(tDir)) tDir = Path.Combine(Path.GetTempPath(), "VeldeTor");
					Directory.CreateDirectory(tDir);
					sPersistentDataPath = Path.GetFullPath(tDir).TrimEnd('/', '\\');
				}
				return sPersistentDataPath;
			}
		}
		public static string dataPath { get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\'); } }
		public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }
		public static bool isPlaying { get { return true; } }
		// The player is the Android build.
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		/// <summary>
		/// Always reports a local-network connection, whatever the machine's real state.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static string loadedLevelName { get { return Engine.sLoadedLevel; } }

		public static void Quit() { Engine.QuitRequested = true; }
		/// <summary>
		/// Only logs the URL; Unity opens it.
		/// </summary>
		public static void OpenURL(string _url) { Debug.Log("OpenURL: " + _url); }

		public static bool CanStreamedLevelBeLoaded(string _levelName) { return Engine.HasScene(_levelName); }
		public static void LoadLevel(string _name) { Engine.QueueLoad(new AsyncOperation { mScene = _name, mProgress = 0.9f }); }
		public static AsyncOperation LoadLevelAsync(string _levelName)
		{
			AsyncOperation tOp = new AsyncOperation { mScene = _levelName };
			Engine.QueueLoad(tOp);
			return tOp;
		}
	}
}
