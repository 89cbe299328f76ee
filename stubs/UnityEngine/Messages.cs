// Stand-in for Unity's engine: message methods found by name (public or not, inherited or not).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		// Every method of that name, the most derived first.
		static MethodInfo[] Find(Type type, string name)
		{
			string key = type.AssemblyQualifiedName + ":" + name;
			MethodInfo[] found;
			if (methods.TryGetValue(key, out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(Declared))
					if (m.Name == name && !m.IsGenericMethodDefinition) list.Add(m);
			found = list.ToArray();
			methods[key] = found;
			return found;
		}

		static MethodInfo Pick(Type type, string name, object arg, bool withArg)
		{
			foreach (MethodInfo m in Find(type, name))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) return m;
				if (withArg && ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) return m;
			}
			return null;
		}

		// Calls a parameterless message; false when the script has none.
		internal static bool Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = null;
			foreach (MethodInfo candidate in Find(mb.GetType(), name))
				if (candidate.GetParameters().Length == 0) { m = candidate; break; }
			if (m == null) return false;
			Invoke(mb, m, null);
			return true;
		}

		// SendMessage to one script: a method without a parameter is called even when an argument is sent.
		internal static bool Send(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = Pick(mb.GetType(), name, arg, true);
			if (m == null) return false;
			Invoke(mb, m, m.GetParameters().Length == 0 ? null : new object[] { arg });
			return true;
		}

		internal static bool Send(GameObject go, string name, object arg)
		{
			bool received = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.m_Destroyed && Send(mb, name, arg)) received = true;
			}
			return received;
		}

		static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try { m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Report(e.InnerException, mb.GetType().Name + "." + m.Name); }
		}

		// An exception in a script is logged and the frame goes on, as in Unity.
		internal static void Report(Exception e, string where)
		{
			Host.Exceptions.Add(e);
			Console.WriteLine("[exception] " + where + ": " + e);
		}

		internal static Type FindType(string name)
		{
			Type found;
			if (types.TryGetValue(name, out found)) return found;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				found = a.GetType(name, false);
				if (found != null) break;
			}
			if (found != null) types[name] = found;
			return found;
		}
	}
}
