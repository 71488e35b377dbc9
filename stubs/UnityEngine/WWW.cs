// Stands in for UnityEngine.WWW: a GET of an http(s) or file:// address done in the background; also loads cached asset bundles.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		readonly string mUrl;
		volatile bool mIsDone;
		volatile float mProgress;
		byte[] mBytes;
		string mError;
		AssetBundle mAssetBundle;

		public WWW(string _url) : this(_url, _w => _w.Fetch(_url)) { }

		WWW(string _url, Func<WWW, byte[]> _fetch)
		{
			mUrl = _url;
			Interlocked.Increment(ref Engine.sWwwInFlight);
			ThreadPool.QueueUserWorkItem(_ =>
			{
				try { mBytes = _fetch(this); }
				catch (WebException e)
				{
					HttpWebResponse tResp = e.Response as HttpWebResponse;
					mError = tResp != null ? (int)tResp.StatusCode + " " + tResp.StatusDescription : e.Message;
				}
				catch (Exception e) { mError = e.Message; }
				mProgress = 1f;
				mIsDone = true;
				Interlocked.Decrement(ref Engine.sWwwInFlight);
			});
		}

		public static WWW LoadFromCacheOrDownload(string _url, int _version) { return LoadFromCacheOrDownload(_url, _version, 0u); }
		public static WWW LoadFromCacheOrDownload(string _url, int _version, uint _crc)
		{
			return new WWW(_url, _w =>
			{
				string tCached = Caching.PathFor(_url, _version);
				byte[] tBytes = File.Exists(tCached) ? File.ReadAllBytes(tCached) : null;
				if (tBytes == null)
				{
					tBytes = _w.Fetch(_url);
					Caching.Store(_url, _version, tBytes);
				}
				uint tCrc = Crc32(tBytes);
				if (_crc != 0 && _crc != tCrc)
				{
					File.Delete(tCached);
					throw new IOException("CRC Mismatch. Provided " + _crc + ", calculated " + tCrc + " from data. Will not load AssetBundle '" + _url + "'");
				}
				return tBytes;
			});
		}

		byte[] Fetch(string _url)
		{
			Uri tUri = new Uri(_url);
			if (tUri.IsFile) return File.ReadAllBytes(tUri.LocalPath);
			HttpWebRequest tReq = (HttpWebRequest)WebRequest.Create(tUri);
			using (HttpWebResponse tResp = (HttpWebResponse)tReq.GetResponse())
			using (Stream tIn = tResp.GetResponseStream())
			{
				MemoryStream tOut = new MemoryStream();
				byte[] tBuf = new byte[16384];
				for (int n; (n = tIn.Read(tBuf, 0, tBuf.Length)) > 0;)
				{
					tOut.Write(tBuf, 0, n);
					if (tResp.ContentLength > 0) mProgress = Math.Min(0.99f, (float)tOut.Length / tResp.ContentLength);
				}
				return tOut.ToArray();
			}
		}

		static uint Crc32(byte[] _data)
		{
			uint tCrc = 0xFFFFFFFFu;
			foreach (byte b in _data)
			{
				tCrc ^= b;
				for (int k = 0; k < 8; k++) tCrc = (tCrc & 1) != 0 ? (tCrc >> 1) ^ 0xEDB88320u : tCrc >> 1;
			}
			return ~tCrc;
		}

		public string url { get { return mUrl; } }
		public bool isDone { get { return mIsDone; } }
		public float progress { get { return mProgress; } }
		public string error { get { return mIsDone ? mError : null; } }
		/// <summary>
		/// This value is stored but not used here, while Unity uses it as the priority of
		/// background work such as asset bundle decompression.
		/// </summary>
		public ThreadPriority threadPriority { get; set; }

		public byte[] bytes { get { Ready(); return mBytes ?? new byte[0]; } }
		public string text
		{
			get
			{
				byte[] tBytes = bytes;
				int tStart = tBytes.Length >= 3 && tBytes[0] == 0xEF && tBytes[1] == 0xBB && tBytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(tBytes, tStart, tBytes.Length - tStart);
			}
		}
		public AssetBundle assetBundle
		{
			get
			{
				Ready();
				if (mAssetBundle == null && mBytes != null) mAssetBundle = new AssetBundle(mBytes, mUrl);
				return mAssetBundle;
			}
		}
		void Ready() { if (!mIsDone) throw new InvalidOperationException("WWW is not ready downloading yet"); }

		public void Dispose() { mAssetBundle = null; if (mIsDone) mBytes = null; }

		public static string EscapeURL(string _s)
		{
			StringBuilder tSb = new StringBuilder();
			foreach (byte b in Encoding.UTF8.GetBytes(_s))
			{
				char c = (char)b;
				if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '*') tSb.Append(c);
				else if (c == ' ') tSb.Append('+');
				else tSb.Append('%').Append(b.ToString("X2"));
			}
			return tSb.ToString();
		}
		public static string UnEscapeURL(string _s) { return Uri.UnescapeDataString(_s.Replace('+', ' ')); }
	}
}
