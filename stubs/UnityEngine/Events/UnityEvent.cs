// Stand-in for UnityEngine.Events (Unity engine): UnityEvent with runtime listeners and the inspector's persistent calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public abstract class UnityEventBase
	{
		readonly List<Tuple<Object, string, object>> persistent = new List<Tuple<Object, string, object>>();

		public void AddPersistentCall(Object target, string method, object arg)
		{
			persistent.Add(Tuple.Create(target, method, arg));
		}

		protected void InvokePersistent()
		{
			foreach (var p in persistent.ToArray())
			{
				if (p.Item1 == null) continue;
				var go = p.Item1 as GameObject;
				if (Call(p.Item1, p.Item2, p.Item3) || go == null) continue;
				// When the GameObject itself has no matching public method, the call goes to the
				// first of its components that has one; Unity binds each persistent call to one
				// chosen object and makes no such search.
				foreach (var c in go.GetComponents<Component>())
					if (Call(c, p.Item2, p.Item3)) break;
			}
		}

		static bool Call(object target, string name, object arg)
		{
			MethodInfo best = null;
			foreach (var m in target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
			{
				if (m.Name != name || m.GetParameters().Length > 1) continue;
				if (best == null || (m.GetParameters().Length == 1) == (arg != null)) best = m;
			}
			if (best == null) return false;
			var ps = best.GetParameters();
			try
			{
				best.Invoke(target, ps.Length == 0 ? null : new[] { Convert(arg, ps[0].ParameterType) });
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}

		static object Convert(object arg, Type type)
		{
			if (arg == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type.IsInstanceOfType(arg)) return arg;
			if (type.IsEnum)
				return arg is string s ? Enum.Parse(type, s) : Enum.ToObject(type, System.Convert.ChangeType(arg, Enum.GetUnderlyingType(type), CultureInfo.InvariantCulture));
			return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
		}
	}

	public class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> calls = new List<UnityAction>();

		public void AddListener(UnityAction call) { calls.Add(call); }

		public void Invoke()
		{
			InvokePersistent();
			foreach (var c in calls.ToArray()) c();
		}
	}
}
