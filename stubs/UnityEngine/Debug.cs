// Stands in for UnityEngine.Debug: the log, written to standard output.
using System;

namespace UnityEngine
{
	public sealed class Debug
	{
		static readonly object sLock = new object();

		public static void Log(object _message) { Write("", _message); }
		/// <summary>
		/// The context is ignored; Unity ties the message to that object.
		/// </summary>
		public static void Log(object _message, Object _context) { Write("", _message); }
		public static void LogWarning(object _message) { Write("Warning: ", _message); }
		public static void LogWarning(object _message, Object _context) { Write("Warning: ", _message); }
		public static void LogError(object _message) { Write("Error: ", _message); }
		public static void LogError(object _message, Object _context) { Write("Error: ", _message); }
		public static void LogException(Exception _exception) { Write("Exception: ", _exception); }

		static void Write(string _level, object _message)
		{
			lock (sLock) Console.WriteLine(_level + (_message == null ? "Null" : _message.ToString()));
		}
	}
}
