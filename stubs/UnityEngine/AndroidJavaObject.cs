// Stands in for UnityEngine.AndroidJavaObject: here it wraps a C# object of a class named like the Java class, and calls it by name.
using System;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		internal Type mType;
		internal object mObject;

		internal AndroidJavaObject(Type _type, object _object) { mType = _type; mObject = _object; }
		public AndroidJavaObject(string _className, params object[] _args)
		{
			mType = FindClass(_className);
			mObject = Activator.CreateInstance(mType, Unwrap(_args));
		}

		internal static Type FindClass(string _className)
		{
			foreach (Assembly tAsm in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type tT = tAsm.GetType(_className);
				if (tT != null) return tT;
			}
			// Failures throw a plain Exception with the Java error name in its message, where
			// Unity throws AndroidJavaException.
			throw new Exception("java.lang.ClassNotFoundException: " + _className);
		}

		public void Call(string _methodName, params object[] _args) { Invoke(mObject, _methodName, _args); }
		public ReturnType Call<ReturnType>(string _methodName, params object[] _args) { return Wrap<ReturnType>(Invoke(mObject, _methodName, _args)); }
		public void CallStatic(string _methodName, params object[] _args) { Invoke(null, _methodName, _args); }
		public ReturnType CallStatic<ReturnType>(string _methodName, params object[] _args) { return Wrap<ReturnType>(Invoke(null, _methodName, _args)); }

		public FieldType GetStatic<FieldType>(string _fieldName)
		{
			const BindingFlags tFlags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
			FieldInfo tF = mType.GetField(_fieldName, tFlags);
			if (tF != null) return Wrap<FieldType>(tF.GetValue(null));
			PropertyInfo tP = mType.GetProperty(_fieldName, tFlags);
			if (tP != null) return Wrap<FieldType>(tP.GetValue(null, null));
			throw new Exception("java.lang.NoSuchFieldError: " + mType.FullName + "." + _fieldName);
		}

		object Invoke(object _target, string _methodName, object[] _args)
		{
			object[] tArgs = Unwrap(_args);
			BindingFlags tFlags = BindingFlags.Public | BindingFlags.NonPublic | (_target == null ? BindingFlags.Static | BindingFlags.FlattenHierarchy : BindingFlags.Instance);
			foreach (MethodInfo tM in mType.GetMethods(tFlags))
			{
				if (tM.Name != _methodName) continue;
				ParameterInfo[] tPs = tM.GetParameters();
				if (tPs.Length != tArgs.Length) continue;
				bool tFits = true;
				for (int i = 0; i < tPs.Length && tFits; i++) tFits = tArgs[i] == null ? !tPs[i].ParameterType.IsValueType : tPs[i].ParameterType.IsInstanceOfType(tArgs[i]);
				if (!tFits) continue;
				// The called method's own exception is rethrown as it is, where Unity wraps Java
				// exceptions in AndroidJavaException.
				try { return tM.Invoke(_target, tArgs); }
				catch (TargetInvocationException e) { throw e.InnerException; }
			}
			throw new Exception("java.lang.NoSuchMethodError: " + mType.FullName + "." + _methodName);
		}

		static object[] Unwrap(object[] _args)
		{
			object[] tArgs = (object[])(_args ?? new object[0]).Clone();
			for (int i = 0; i < tArgs.Length; i++) if (tArgs[i] is AndroidJavaObject) tArgs[i] = ((AndroidJavaObject)tArgs[i]).mObject;
			return tArgs;
		}

		static T Wrap<T>(object _value)
		{
			if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T))) return _value == null ? default(T) : (T)(object)new AndroidJavaObject(_value.GetType(), _value);
			return (T)_value;
		}
	}
}
