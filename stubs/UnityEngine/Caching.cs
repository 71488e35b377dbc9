// Stands in for UnityEngine.Caching: the cache of asset bundles loaded by WWW.LoadFromCacheOrDownload, kept in persistentDataPath.
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public sealed class Caching
	{
		/// <summary>
		/// Fixed at true here; in Unity it stays false until the cache is ready.
		/// </summary>
		public static bool ready { get { return true; } }

		public static bool IsVersionCached(string _url, int _version) { return File.Exists(PathFor(_url, _version)); }

		static string DirFor(string _url)
		{
			using (MD5 tMd5 = MD5.Create())
			{
				StringBuilder tSb = new StringBuilder();
				foreach (byte b in tMd5.ComputeHash(Encoding.UTF8.GetBytes(_url))) tSb.Append(b.ToString("x2"));
				return Path.Combine(Path.Combine(Application.persistentDataPath, "UnityCache"), tSb.ToString());
			}
		}
		internal static string PathFor(string _url, int _version) { return Path.Combine(DirFor(_url), _version.ToString()); }

		// 只留下这一版
		internal static void Store(string _url, int _version, byte[] _bytes)
		{
			string tDir = DirFor(_url);
			if (Directory.Exists(tDir)) Directory.Delete(tDir, true);
			Directory.CreateDirectory(tDir);
			File.WriteAllBytes(PathFor(_url, _version), _bytes);
		}
	}
}
