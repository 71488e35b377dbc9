// Stand-in for LitJson's JsonMapper: LitJson's mapping (public fields and properties, case-sensitive, unknown keys skipped) on Newtonsoft.Json.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LitJson
{
	public class JsonMapper
	{
		const BindingFlags MEMBER_FLAGS = BindingFlags.Public | BindingFlags.Instance;

		public static T ToObject<T>(string _json)
		{
			using (JsonTextReader tReader = new JsonTextReader(new StringReader(_json)))
			{
				tReader.DateParseHandling = DateParseHandling.None;
				tReader.FloatParseHandling = FloatParseHandling.Double;
				if (!tReader.Read())
				{
					return default(T);
				}
				return (T)ReadValue(typeof(T), JToken.ReadFrom(tReader));
			}
		}

		public static string ToJson(object _obj)
		{
			StringWriter tText = new StringWriter(CultureInfo.InvariantCulture);
			using (JsonTextWriter tWriter = new JsonTextWriter(tText))
			{
				WriteValue(_obj, tWriter);
			}
			return tText.ToString();
		}

		static object ReadValue(Type _type, JToken _token)
		{
			Type tNullable = Nullable.GetUnderlyingType(_type);
			Type tType = tNullable ?? _type;
			switch (_token.Type)
			{
			case JTokenType.Null:
				if (_type.IsValueType && tNullable == null)
				{
					throw new JsonException("Can't assign null to an instance of type " + _type);
				}
				return null;
			case JTokenType.Array:
				return ReadArray(tType, (JArray)_token);
			case JTokenType.Object:
				return ReadObject(tType, (JObject)_token);
			}
			object tValue = ((JValue)_token).Value;
			//LitJson读出的整数在int范围内为int, 否则为long
			if (tValue is long && (long)tValue >= int.MinValue && (long)tValue <= int.MaxValue)
			{
				tValue = (int)(long)tValue;
			}
			if (tType.IsInstanceOfType(tValue))
			{
				return tValue;
			}
			if (tType.IsEnum && tValue is int)
			{
				return Enum.ToObject(tType, tValue);
			}
			TypeCode tCode = Type.GetTypeCode(tType);
			bool tIsNumber = !tType.IsEnum && tCode >= TypeCode.SByte && tCode <= TypeCode.Decimal;
			// A long outside the int range converts here only to long, ulong, float, double or
			// decimal. LitJson also imports such a long as uint, and a string as char or DateTime.
			// In this stub those cases throw JsonException.
			if (tIsNumber && (tValue is int || (tValue is long && tCode >= TypeCode.Int64) || (tValue is double && tCode >= TypeCode.Single)))
			{
				return Convert.ChangeType(tValue, tType, CultureInfo.InvariantCulture);
			}
			throw new JsonException("Can't assign value '" + tValue + "' (type " + tValue.GetType() + ") to type " + _type);
		}

		static object ReadArray(Type _type, JArray _array)
		{
			if (_type.IsArray)
			{
				Type tElement = _type.GetElementType();
				Array tArray = Array.CreateInstance(tElement, _array.Count);
				for (int i = 0; i < _array.Count; i++)
				{
					tArray.SetValue(ReadValue(tElement, _array[i]), i);
				}
				return tArray;
			}
			if (!typeof(IList).IsAssignableFrom(_type))
			{
				throw new JsonException("Type " + _type + " can't act as an array");
			}
			IList tList = (IList)Activator.CreateInstance(_type);
			Type tItem = ItemType(_type);
			foreach (JToken tToken in _array)
			{
				tList.Add(ReadValue(tItem, tToken));
			}
			return tList;
		}

		static object ReadObject(Type _type, JObject _object)
		{
			object tInst = Activator.CreateInstance(_type);
			IDictionary tDic = tInst as IDictionary;
			Type tItem = tDic != null ? ItemType(_type) : null;
			foreach (JProperty tProp in _object.Properties())
			{
				if (tDic != null)
				{
					tDic.Add(tProp.Name, ReadValue(tItem, tProp.Value));
					continue;
				}
				FieldInfo tField = _type.GetField(tProp.Name, MEMBER_FLAGS);
				if (tField != null)
				{
					tField.SetValue(tInst, ReadValue(tField.FieldType, tProp.Value));
					continue;
				}
				PropertyInfo tProperty = _type.GetProperty(tProp.Name, MEMBER_FLAGS);
				if (tProperty != null && tProperty.GetIndexParameters().Length == 0)
				{
					object tValue = ReadValue(tProperty.PropertyType, tProp.Value);
					if (tProperty.CanWrite)
					{
						tProperty.SetValue(tInst, tValue, null);
					}
				}
			}
			return tInst;
		}

		//列表与字典的元素类型取自其索引器
		static Type ItemType(Type _type)
		{
			PropertyInfo tIndexer = _type.GetProperty("Item", MEMBER_FLAGS);
			return tIndexer != null ? tIndexer.PropertyType : typeof(object);
		}

		static void WriteValue(object _obj, JsonWriter _writer)
		{
			if (_obj == null)
			{
				_writer.WriteNull();
				return;
			}
			Type tType = _obj.GetType();
			if (tType.IsEnum)
			{
				_writer.WriteValue(Convert.ChangeType(_obj, Enum.GetUnderlyingType(tType), CultureInfo.InvariantCulture));
			}
			else if (_obj is string || _obj is decimal || tType.IsPrimitive)
			{
				_writer.WriteValue(_obj);
			}
			else if (_obj is IDictionary)
			{
				_writer.WriteStartObject();
				foreach (DictionaryEntry tEntry in (IDictionary)_obj)
				{
					_writer.WritePropertyName(Convert.ToString(tEntry.Key, CultureInfo.InvariantCulture));
					WriteValue(tEntry.Value, _writer);
				}
				_writer.WriteEndObject();
			}
			else if (_obj is IList)
			{
				_writer.WriteStartArray();
				foreach (object tItem in (IList)_obj)
				{
					WriteValue(tItem, _writer);
				}
				_writer.WriteEndArray();
			}
			else
			{
				_writer.WriteStartObject();
				foreach (PropertyInfo tProperty in tType.GetProperties(MEMBER_FLAGS))
				{
					if (tProperty.CanRead && tProperty.GetIndexParameters().Length == 0)
					{
						_writer.WritePropertyName(tProperty.Name);
						WriteValue(tProperty.GetValue(_obj, null), _writer);
					}
				}
				foreach (FieldInfo tField in tType.GetFields(MEMBER_FLAGS))
				{
					_writer.WritePropertyName(tField.Name);
					WriteValue(tField.GetValue(_obj), _writer);
				}
				_writer.WriteEndObject();
			}
		}
	}
}
