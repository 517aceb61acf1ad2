// Stand-in for the Unity engine's Android bridge, and so for the Android device: each call is printed,
// and what it returns is a stand-in object.
using System;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			Print("new", args);
		}

		protected AndroidJavaObject(string className, bool quiet) { this.className = className; }

		protected void Print(string member, object[] args)
		{
			Console.WriteLine("android " + className + "." + member + "(" + string.Join(", ", args.Select(a => a.ToString())) + ")");
		}

		protected static T Result<T>(string name)
		{
			// Returns the call's name as a string or a new placeholder object, unlike Unity, which
			// returns the Java method's actual result.
			return (T)(typeof(T) == typeof(string) ? name : (object)new AndroidJavaObject(name, true));
		}

		public T Call<T>(string method, params object[] args)
		{
			Print(method, args);
			return Result<T>(className + "." + method + "()");
		}

		public void Call(string method, params object[] args) { Print(method, args); }

		public T GetStatic<T>(string field)
		{
			Console.WriteLine("android " + className + "." + field);
			return Result<T>(className + "." + field);
		}

		public T CallStatic<T>(string method, params object[] args) { return Call<T>(method, args); }

		public override string ToString() { return className; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, true) { }
	}
}
