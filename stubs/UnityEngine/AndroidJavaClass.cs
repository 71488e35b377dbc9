// Stands in for UnityEngine.AndroidJavaClass: a class named like the Java class, for its static members.
namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string _className) : base(FindClass(_className), null) { }
	}
}
