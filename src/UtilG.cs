/*
 * Static helpers shared across the project, called for example by Util3D for layer setting and
 * warnings. They cover RgView teardown, asset and memory release, file I/O, bit flags and deep
 * cloning. Database values are converted with DBNull or empty text mapped to defaults, and
 * SqliteDataReader columns are read by name. Renderers and materials are looked up, and
 * comma-separated text is parsed into a Vector3. All logging passes through one private flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Mono.Data.Sqlite;
using UnityEngine;

using mivitia.VeldeTor;

/**
 * 常用类
 * Description:
 * 本类存放项目中常用的方法
 * 可以是对常用的方法进行
 * 简单的封装处理
 * */
public static class UtilG
{
	public const string LAYER_UI = "Layer_UI";
	private static bool isBoolDebugLog = false;
	
	/// <summary>
	/// Extension that disposes an RgView. For an RgContainer it first recurses through the children
	/// and empties the list. It returns null so callers can write x = x.Destory(); null input
	/// returns null.
	/// </summary>
	public static T Destory<T>(this T _t) where T : RgView
	{
		if( _t == null ) {
			return null;
		}
		
		if (_t is RgContainer) {
			RgContainer tRgContainer = (_t as RgContainer);
			foreach (RgView tRgView in tRgContainer.mChidrenList) {
				 Destory( tRgView );
			}
			tRgContainer.mChidrenList.Clear ();
		}

		 _t.Dispose();

		return null;
	}
	
	public static void GC() {
		// RgAsset releases first, then Unity's unload runs. Resources.UnloadUnusedAssets is
		// asynchronous, so the GC.Collect that follows does not wait for it.
		RgAsset.instance.UnloadUnusedAssets();
		
		Resources.UnloadUnusedAssets();
		
		System.GC.Collect();
	}

	/**
	 * 设置树状层级
	 **/
	public static void SetTreeLayer( Transform _tf, string _layer )
    {
		// LayerMask.NameToLayer returns -1 for an unknown name. The node and every descendant get
		// the layer: children with children recurse, and leaves are set directly.
		_tf.gameObject.layer = LayerMask.NameToLayer( _layer );
		
		for( int i = 0; i < _tf.childCount ; i++ ) {
			Transform tChild =_tf.GetChild( i );
			if( tChild.childCount > 0 ) {
				// 递归调用其子节点的方法
				SetTreeLayer( tChild,  _layer );
			} else {
                tChild.gameObject.layer = LayerMask.NameToLayer(_layer);
			}
		}
	}
	
	/**
	 * 写文本文件
	 **/
	public static void WriteAllText( string _path, string _cont )
    {
		// StreamWriter creates or overwrites the file and writes UTF-8 without a byte-order mark.
		StreamWriter sw = new StreamWriter( _path );
        sw.Write( _cont );
        sw.Flush();
        sw.Dispose();
	}
	
	public static void WriteAllText( string _path, byte[] _cont )
	{
		StreamWriter sw = new StreamWriter( _path );
		if( _cont != null ) {
			// Bytes go to the underlying stream, bypassing the writer's encoding, so they land
			// unchanged; null content leaves an empty file.
			sw.BaseStream.Write( _cont, 0, _cont.Length );
		}
        sw.Flush();
        sw.Dispose();
	}
	
	/**
	 * 读取文本文件
	 **/
	public static string ReadAllText( string _path )
    {
		using (StreamReader sr = new StreamReader( _path ))  {
			return sr.ReadToEnd();
		}
	}
	
	/**
	 * 识别某个集合值，是否包含某个元素
	 **/
	public static bool BitContain( int _set, int _ele ){
		// True only if every bit of _ele is set: 6 & 2 == 2 is true, while 6 & 3 == 2 makes
		// BitContain(6, 3) false. An _ele of 0 is always contained.
		return ( _set & _ele ) == _ele;
	}
	
	/**
	 * 添加包含的属性值
	 **/
	public static int BitAdd( int _set, int _ele ){
		return _set | _ele;
	}
	
	/**
	 * 剔除属性值
	 **/
	public static int BitRemove( int _set, int _ele )
    {
		// Clears the bits of _ele: BitRemove(6, 2) gives 4.
		return _set & ~_ele;
	}

	/**
	 * 对象完全独立的深度克隆
	 * 请 Please note:  the Classs must be marked like this 如果使其生效, 必须为类打上此标签  [Serializable]
	 * */
	public static object Clone( object _obj )
	{
		MemoryStream m = new MemoryStream(); 
		
		BinaryFormatter f = new BinaryFormatter(); 
    	f.Serialize(m, _obj);
		
		// Rewinds so Deserialize reads the bytes just written instead of starting at the stream's
		// end.
		m.Position = 0;
		object rObj = f.Deserialize(m);
		m.Dispose();
		
		return rObj; 
	}
	
	public static void SetVisible( RgContainer _container, bool _visible )
	{
		if( _container != null ) {
			if( !_visible ) {
				// Hiding moves X to the unreachable x; showing sets X to 0, not to any earlier X.
				_container.X = Cf.VECTOR3_UNREACHABLE.x;
			}
			else
			{
				_container.X = 0;
			}
		}
    }
	
	/**
	 * 将数据对象转成 字符串
	 **/
	public static string ConvertToString( object _obj )
	{
		// DBNull gives an empty string here and 0 or false in the converters below, which also
		// return the default for empty text before Convert is tried.
		if( _obj is DBNull ) {
			return string.Empty;
		}

		return Convert.ToString( _obj );
	}

	public static int ConvertToInt32( object _obj )
	{
		if( _obj is DBNull ) {
			return 0;
		}
		
		if( string.IsNullOrEmpty( _obj.ToString() ) )
        {
			return 0;
		}

		return Convert.ToInt32( _obj );
	}

	public static bool ConvertToBoolFromEmun(object _obj)
    {
		if (_obj is DBNull)
        {
			return false;
		}

		if (string.IsNullOrEmpty(_obj.ToString()))
        {
			return false;
		}

		// Only a value equal to 1 is true: "1" gives true, while "2" or 0 gives false.
		return Convert.ToInt32(_obj) == 1;
	}

	/**
	 * 将数据对象转成 布尔值
	 **/
	public static bool ConvertToBool(object _obj)
    {
		if (_obj is DBNull)
        {
			return false;
		}

		if (string.IsNullOrEmpty(_obj.ToString()))
        {
			return false;
		}

		// Convert.ToBoolean accepts only "True" or "False" text, in any case; a numeric value is
		// true when non-zero.
		return Convert.ToBoolean(_obj);
	}
	
	/**
	 * 将数据对象转成 浮点
	 **/
	public static float ConvertToFloat( object _obj )
	{
		if( _obj is DBNull ) {
			return 0;
		}
		if( string.IsNullOrEmpty( _obj.ToString() ) )
        {
			return 0;
		}

		return Convert.ToSingle( _obj );
    }
	
	public static List<Renderer> GetRenderListByTag( GameObject _go, string _tag )
	{
		List<Renderer> tArr = new List<Renderer>();
		Renderer[] renderers = _go.GetComponentsInChildren<Renderer>();
		for( int i = 0 ; i < renderers.Length ; i++ ) {
			if( renderers[ i ].tag == _tag  ) {
				tArr.Add( renderers[ i ] );
			}
		}

		return tArr;
	}

	public static List<Material> GetMatListByTag( GameObject _go, string _tag )
	{
		List<Material> tArr = new List<Material>();
		Renderer[] renderers = _go.GetComponentsInChildren<Renderer>();
		for( int i = 0 ; i < renderers.Length ; i++ ) {
			// Matches by material-name prefix, which still works on the " (Instance)" copies that
			// .materials creates per renderer. Contains drops repeats by reference.
			Material[] mats = renderers[ i ].materials;
			foreach( Material mat in mats ) {
				if( mat.name.StartsWith( _tag ) && !tArr.Contains( mat ) ) {
					tArr.Add( mat );
				}
			}
		}
		return tArr;
	}

	/**
	 * 获得GameObject上的所有材质, 包括自己以及子, 并排除重复
	 **/
	public static List<Material> GetMatList( GameObject _go )
	{
		List<Material> tArr = new List<Material>();
		Renderer[] renderers = _go.GetComponentsInChildren<Renderer>();
		for( int i = 0 ; i < renderers.Length ; i++ ) {
			// Only the first material of each renderer is taken, as a per-renderer instance.
			Material mat = renderers[ i ].material;
			if( !tArr.Contains( mat ) ) {
				tArr.Add( mat );
			}
		}
		return tArr;
	}

	/**
	 * 获取Int
	 **/
	public static int DataReaderInt32( SqliteDataReader reader, string name )
	{
		// Each reader accessor maps a NULL column to a default (0, null, false, 0) before calling
		// the typed getter, looking the column up by name each time.
		if( reader.IsDBNull( reader.GetOrdinal( name ) ) ) {
			return 0;
		}
		else {
			return reader.GetInt32( reader.GetOrdinal( name ) );
		}
	}
	
	public static string DataReaderString( SqliteDataReader reader, string name )
	{
		if( reader.IsDBNull( reader.GetOrdinal( name ) ) ) {
			return null;
		}
		else {
			return reader.GetString( reader.GetOrdinal( name ) );
		}
	}
	
	/**
	 * 获取布尔值
	 **/
	public static bool DataReaderBoolean( SqliteDataReader reader, string name ) 
	{
		if( reader.IsDBNull( reader.GetOrdinal( name ) ) ) {
			// 默认返回 false
			return false;
		}
		else {
			return reader.GetBoolean( reader.GetOrdinal( name ) );
		}
	}

	/**
	 * 获取 float
	 **/
	public static float DataReaderFloat( SqliteDataReader reader, string name )
	{
		if( reader.IsDBNull( reader.GetOrdinal( name ) ) ) {
			return 0;
		}
		else {
			return reader.GetFloat( reader.GetOrdinal( name ) );
		}
	}
	
	/**
	 * 随机打乱列表顺序, 源列表会被清空
	 * */
	public static List<T> Random<T>( List<T> _srcList )
	{
		List<T> tResult = new List<T>();
		while( _srcList.Count > 0 )
        {
			// Picks a random remaining index on each pass; the int overload of Range excludes
			// Count. Remove deletes the first equal element, which has the same value even with
			// duplicates, so the output holds the same items and the source ends empty.
			T tObj = _srcList[ UnityEngine.Random.Range( 0, _srcList.Count ) ];
			_srcList.Remove( tObj );
			
			tResult.Add( tObj );
		}
		
		return tResult;
	}
	
	public static int Int( object o )
	{
		return System.Convert.ToInt32( o );
    }
	public static float Float( object o )
	{
		// Rounds to two places (one in FloatOne) with Math.Round's default to-even rule at
		// midpoints; for example, 1.234 gives 1.23.
		return (float)System.Math.Round( System.Convert.ToSingle( o ), 2);
	}
	public static float FloatOne( object o )
    {
        return (float)System.Math.Round(System.Convert.ToSingle( o ), 1);
	}

    public static long Long( object o )
	{
		return System.Convert.ToInt64( o );
    }
	
	public static Vector3 ComputingPostion( Vector3 _vct )
    {
		return _vct;
	}

	/**
	 * 从字符串里面取出坐标
	 **/
	public static Vector3 GetVector3FromString( string _str )
	{
		Vector3 tResult = Vector3.zero;
		bool tIsError = true;
		if( !string.IsNullOrEmpty( _str ) ) {
			// tIsError stays true while parsing succeeds; a missing or empty x, y or z clears it,
			// logs a warning and yields zero. "1,2" gives zero, "1,2,3,4" gives (1,2,3), and null
			// or empty returns zero with no warning. Non-numeric text throws from
			// Convert.ToSingle.
			string[] tArr = _str.Split( new char[]{ ',' } );
			if( tArr.Length > 0 && !string.IsNullOrEmpty( tArr[ 0 ] ) ) {
				tResult.x = Convert.ToSingle( tArr[ 0 ] );
			}
			else {
				tIsError = false;
			}
			if( tArr.Length > 1 && !string.IsNullOrEmpty( tArr[ 1 ] ) ) {
				tResult.y = Convert.ToSingle( tArr[ 1 ] );
			}
			else {
				tIsError = false;
			}
			if( tArr.Length > 2 && !string.IsNullOrEmpty( tArr[ 2 ] ) ) {
				tResult.z = Convert.ToSingle( tArr[ 2 ] );
			}
			else {
				tIsError = false;
			}
		}
		if( !tIsError ) {
			LogWarning( "GetVector3FromString 坐标有问题 _str = " + _str );
			tResult = Vector3.zero;
		}
		return tResult;
	}

	public static void Log( object _str )
	{
		// isBoolDebugLog is private and set only at its declaration, to false, so every Log,
		// LogWarning and LogError call writes nothing.
		if( isBoolDebugLog ) {
			Debug.Log( _str );
		}
		
		return;
	}
	
	public static void LogWarning( object _str )
	{
		if( isBoolDebugLog ) {
			Debug.LogWarning( _str );
		}
		
		return;
	}
	
	public static void LogWarning( object _str, UnityEngine.Object _obj )
	{
		if( isBoolDebugLog ) {
			Debug.LogWarning( _str, _obj );
		}
		
		return;
	}
	
	public static void LogError( object _str )
	{
		if( isBoolDebugLog ) {
			Debug.LogError( _str );
		}
		
		return;
	}
	
	public static void LogError( object _str, UnityEngine.Object _obj )
	{
		if( isBoolDebugLog )
        {
			Debug.LogError( _str, _obj );
		}
	}
}
