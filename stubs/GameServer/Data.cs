// Stand-in for the game's resource data on the server side: builds the four SQLite databases from data/*.sql and reads the game's tables.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using Mono.Data.Sqlite;

namespace GameServer
{
	public class Data
	{
		public static readonly string[] DBS = { "DB", "DB_Unit", "DB_Skill", "DB_Res" };
		//库名 -> 文件内容 (即 DB 包的内容)
		public readonly Dictionary<string, byte[]> bytes = new Dictionary<string, byte[]>();
		public readonly string dataDir;
		readonly Dictionary<string, SqliteConnection> mConn = new Dictionary<string, SqliteConnection>();
		readonly Dictionary<string, Dictionary<string, object>> mRowCache = new Dictionary<string, Dictionary<string, object>>();

		//每个库: 建成文件取其内容 (DB 包), 查询用同样 SQL 建的内存库
		public Data(string _dataDir)
		{
			dataDir = _dataDir;
			string tDir = Path.Combine(Path.GetTempPath(), "veldetor-db-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(tDir);
			try
			{
				foreach (string tDb in DBS)
				{
					string tSql = File.ReadAllText(Path.Combine(_dataDir, tDb + ".sql"));
					string tPath = Path.Combine(tDir, tDb + ".bytes");
					using (SqliteConnection tConn = Exec("URI=file:" + tPath, tSql)) { }
					bytes[tDb] = File.ReadAllBytes(tPath);
					mConn[tDb] = Exec("Data Source=:memory:", tSql);
				}
			}
			finally
			{
				SqliteConnection.ClearAllPools();
				Directory.Delete(tDir, true);
			}
		}

		static SqliteConnection Exec(string _connStr, string _sql)
		{
			SqliteConnection tConn = new SqliteConnection(_connStr);
			tConn.Open();
			using (SqliteCommand tCmd = tConn.CreateCommand())
			{
				tCmd.CommandText = _sql;
				tCmd.ExecuteNonQuery();
			}
			return tConn;
		}

		public void Close()
		{
			foreach (SqliteConnection tConn in mConn.Values) tConn.Close();
			mConn.Clear();
		}

		//UtilHash 的写法: 每个字节的十六进制, 不补零
		public static string Md5(byte[] _bytes)
		{
			string tHash = "";
			foreach (byte b in MD5.Create().ComputeHash(_bytes)) tHash += Convert.ToString(b, 16);
			return tHash;
		}

		public List<Dictionary<string, object>> Rows(string _db, string _sql)
		{
			List<Dictionary<string, object>> tList = new List<Dictionary<string, object>>();
			lock (mConn)
			{
				using (SqliteCommand tCmd = mConn[_db].CreateCommand())
				{
					tCmd.CommandText = _sql;
					using (SqliteDataReader tReader = tCmd.ExecuteReader())
					{
						while (tReader.Read())
						{
							Dictionary<string, object> tRow = new Dictionary<string, object>();
							for (int i = 0; i < tReader.FieldCount; i++) tRow[tReader.GetName(i)] = tReader.GetValue(i);
							tList.Add(tRow);
						}
					}
				}
			}
			return tList;
		}

		//一行, 没有时为 null
		public Dictionary<string, object> Row(string _db, string _table, string _key, int _id)
		{
			string tKey = _table + ":" + _id;
			Dictionary<string, object> tRow;
			lock (mRowCache)
			{
				if (mRowCache.TryGetValue(tKey, out tRow)) return tRow;
			}
			List<Dictionary<string, object>> tList = Rows(_db, "SELECT * FROM " + _table + " WHERE " + _key + "=" + _id);
			tRow = tList.Count > 0 ? tList[0] : null;
			lock (mRowCache) mRowCache[tKey] = tRow;
			return tRow;
		}

		public Dictionary<string, object> Base(int _kindId) { return Row("DB_Unit", "config_base", "kindId", _kindId); }
		public Dictionary<string, object> Level(int _id) { return Row("DB", "config_levels", "id", _id); }
		public Dictionary<string, object> Item(int _id) { return Row("DB", "config_item", "id", _id); }

		public static int I(Dictionary<string, object> _row, string _col)
		{
			object tV = _row == null ? null : _row[_col];
			return tV == null || tV is DBNull || "".Equals(tV) ? 0 : Convert.ToInt32(tV);
		}
		public static float F(Dictionary<string, object> _row, string _col)
		{
			object tV = _row == null ? null : _row[_col];
			return tV == null || tV is DBNull || "".Equals(tV) ? 0f : Convert.ToSingle(tV, System.Globalization.CultureInfo.InvariantCulture);
		}
		public static string S(Dictionary<string, object> _row, string _col)
		{
			object tV = _row == null ? null : _row[_col];
			return tV == null || tV is DBNull ? "" : Convert.ToString(tV, System.Globalization.CultureInfo.InvariantCulture);
		}
		//"a;b;c" -> 整数列表, 空项跳过
		public static List<int> Ints(string _s, char _sep)
		{
			List<int> tList = new List<int>();
			foreach (string t in _s.Split(_sep)) if (t.Trim().Length > 0) tList.Add(int.Parse(t));
			return tList;
		}
	}
}
