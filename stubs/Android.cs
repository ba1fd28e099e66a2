// Stand-in for the Unity engine's bridge to the phone's Java side. The phone (ads, scores, sharing, the rate
// popup) is a host these machines lack: each static call is printed as one line, "native: CLASS.METHOD(arguments)".
using System;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly string mName;
		public AndroidJavaObject(string name) { mName = name; }
		public override string ToString() => mName;
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		readonly string mClassName;
		public AndroidJavaClass(string className) : base(className) { mClassName = className; }

		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject => (T)new AndroidJavaObject(fieldName);

		public void CallStatic(string methodName, params object[] args) =>
			Console.WriteLine($"native: {mClassName}.{methodName}({string.Join(", ", args.Select(a => a?.ToString() ?? "null"))})");
	}
}
