// Stand-in for the Unity engine's Java bridge: there is no phone here, so each Java call is logged
// with its arguments, and runOnUiThread runs its runnable at once.
using System.Linq;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject
	{
		readonly string description;

		public AndroidJavaObject(string className, params object[] args)
		{
			description = args.Length == 0 ? className : className + "(" + string.Join(", ", args) + ")";
		}

		public override string ToString() { return description; }

		public T GetStatic<T>(string fieldName) { return Result<T>(description + "." + fieldName); }

		public void Call(string methodName, params object[] args) { Call<object>(methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return Invoke<T>(methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return Invoke<T>(methodName, args); }

		T Invoke<T>(string methodName, object[] args)
		{
			string call = description + "." + methodName + "(" + string.Join(", ", args.Select(a => a is AndroidJavaRunnable ? "runnable" : a)) + ")";
			Debug.Log("Java: " + call);
			foreach (object a in args)
				if (a is AndroidJavaRunnable r) r();
			return Result<T>(call);
		}

		static T Result<T>(string description)
		{
			// Other types give their default (null, zero or false) in this stub, where Unity
			// returns the value from Java.
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(description) : default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
