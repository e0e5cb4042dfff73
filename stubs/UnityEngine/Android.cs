// Stand-in for the Unity engine (UnityEngine): the Android bridge; CallStatic reaches the handler registered for the Java class.
using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		internal readonly string className;

		internal AndroidJavaObject(string className)
		{
			this.className = className;
		}

		public void CallStatic(string methodName, params object[] args) { Dispatch(methodName, args); }

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			object r = Dispatch(methodName, args);
			if (r == null)
			{
				return default(ReturnType);
			}
			return r is ReturnType ? (ReturnType)r : (ReturnType)Convert.ChangeType(r, typeof(ReturnType), CultureInfo.InvariantCulture);
		}

		object Dispatch(string method, object[] args)
		{
			object handler;
			MethodInfo mi = null;
			if (Host.javas.TryGetValue(className, out handler))
			{
				mi = Array.Find(handler.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance), m => m.Name == method && m.GetParameters().Length == args.Length);
			}
			// When no handler is registered or none of its public methods matches the name and
			// argument count, this stub prints a line and returns null (the default value for the
			// generic CallStatic), whereas Unity on a device throws an AndroidJavaException.
			if (mi == null)
			{
				Host.Print("[java] " + className + "." + method + " not available");
				return null;
			}
			ParameterInfo[] ps = mi.GetParameters();
			object[] call = new object[args.Length];
			for (int i = 0; i < args.Length; i++)
			{
				Type p = ps[i].ParameterType;
				call[i] = args[i] == null || p.IsInstanceOfType(args[i]) ? args[i] : Convert.ChangeType(args[i], p, CultureInfo.InvariantCulture);
			}
			try
			{
				return mi.Invoke(handler, call);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				return null;
			}
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
