// Stand-in for Unity's events (not Unity's code): listeners added in code, and the persistent ones
// (target, method name, argument) that a scene sets up and Instantiate points at the copies.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public abstract class UnityEventBase
	{
		List<(Object target, string method, object argument)> persistent = new List<(Object, string, object)>();
		internal UnityAction calls;

		/// <summary>A listener as a scene holds it: a public method of the target, with no argument or one.</summary>
		public void AddPersistentListener(Object target, string methodName, object argument = null)
		{
			persistent.Add((target, methodName, argument));
		}

		protected void InvokePersistent()
		{
			foreach (var (target, method, argument) in persistent.ToArray())
			{
				if (!target)
					continue;
				MethodInfo m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
					.Where(x => x.Name == method && x.GetParameters().Length <= 1)
					.OrderBy(x => x.GetParameters().Length == (argument == null ? 0 : 1) ? 0 : 1).FirstOrDefault();
				if (m == null)
				{
					Debug.LogError("No public method " + method + " on " + target);
					continue;
				}
				ParameterInfo[] p = m.GetParameters();
				PlayerLoop.Call(target, m, p.Length == 0 ? new object[0] : new[] { argument ?? (p[0].HasDefaultValue ? p[0].DefaultValue : null) });
			}
		}

		internal UnityEventBase Clone(Func<object, object> remap)
		{
			var copy = (UnityEventBase)MemberwiseClone();
			copy.persistent = persistent.Select(p => ((Object)remap(p.target), p.method, remap(p.argument))).ToList();
			copy.calls = null;
			return copy;
		}
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call)
		{
			calls += call;
		}

		public void RemoveListener(UnityAction call)
		{
			calls -= call;
		}

		public void Invoke()
		{
			InvokePersistent();
			calls?.Invoke();
		}
	}
}
