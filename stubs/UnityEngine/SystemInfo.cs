// Stand-in for UnityEngine.SystemInfo: plain values of the machine it runs on.
using System;

namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string deviceModel { get { return "PC"; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
	}
}
