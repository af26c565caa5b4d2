// Plain stand-in for Unity's player loop (not a Unity API): a host builds the scene's objects and calls Engine.Frame for each frame.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static System.Threading.Thread mainThread;

		// Runs one frame: Start once, then FixedUpdate, Update, the coroutines and LateUpdate of every live behaviour.
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.timeAsDouble += Time.deltaTime;
			foreach (MonoBehaviour b in Running())
			{
				if (!b.started && IsRunning(b))
				{
					b.started = true;
					Send(b, "Start", null);
				}
			}
			Call("FixedUpdate");
			Call("Update");
			foreach (MonoBehaviour b in Running())
			{
				foreach (Coroutine c in b.coroutines.ToArray())
				{
					if (IsRunning(b) && c.Ready && !c.Step())
					{
						b.coroutines.Remove(c);
					}
				}
			}
			Call("LateUpdate");
		}

		private static List<MonoBehaviour> Running() => new List<MonoBehaviour>(GameObject.Live<MonoBehaviour>());
		private static bool IsRunning(MonoBehaviour b) => b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;

		private static void Call(string message)
		{
			foreach (MonoBehaviour b in Running())
			{
				if (b.started && IsRunning(b))
				{
					Send(b, message, null);
				}
			}
		}

		internal static void Awake(Component c)
		{
			if (c is MonoBehaviour b && !b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake", null);
			}
		}

		internal static void SendDestroy(Component c)
		{
			if (c is MonoBehaviour b && b.awoken && !b.destroyed)
			{
				Send(b, "OnDestroy", null);
			}
			c.destroyed = true;
		}

		// Calls a message by name, public or not, instance or static; a method without parameters is called without the argument.
		internal static object Send(Component target, string message, object argument)
		{
			MethodInfo m = Find(target.GetType(), message);
			if (m == null)
			{
				return null;
			}
			try
			{
				return m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { argument });
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		internal static MethodInfo Find(Type type, string name)
		{
			lock (methods)
			{
				if (!methods.TryGetValue((type, name), out MethodInfo found))
				{
					for (Type t = type; found == null && t != null; t = t.BaseType)
					{
						found = Array.Find(t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly), m => m.Name == name && m.GetParameters().Length <= 1);
					}
					methods[(type, name)] = found;
				}
				return found;
			}
		}
	}
}
