// Stand-in for Unity's Android bridge and the phone's plugins: each plugin call is printed with its arguments.
using System;
using System.Linq;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject : IDisposable
	{
		protected string className;
		public AndroidJavaObject(string className) { this.className = className; }

		public void Call(string methodName, params object[] args)
		{
			// Nothing reaches Java here, unlike Unity: calls are printed, and runOnUiThread runs
			// its callback at once on the calling thread.
			if (methodName == "runOnUiThread") ((AndroidJavaRunnable)args[0])();
			else if (methodName != "setContext")
				Console.WriteLine("Android " + className + "." + methodName + "(" + string.Join(", ", args.Select(a => a == null ? "null" : "\"" + a + "\"")) + ")");
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
		public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(className + "." + fieldName); }
		public T CallStatic<T>(string methodName) { return (T)(object)new AndroidJavaObject(className.Substring(className.LastIndexOf('.') + 1)); }
	}
}
