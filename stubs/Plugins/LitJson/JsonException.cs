// Stand-in for LitJson's JsonException: thrown when the JSON does not fit the target type.
using System;

namespace LitJson
{
	public class JsonException : Exception
	{
		public JsonException(string _message) : base(_message)
		{
		}
	}
}
