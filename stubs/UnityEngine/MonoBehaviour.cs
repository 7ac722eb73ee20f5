// Stand-in for UnityEngine.Behaviour, MonoBehaviour, coroutines and invokes: own code with Unity's
// names. Messages are found by name on the script (public or not), as Unity's messaging does; a
// message that returns IEnumerator runs as a coroutine of its behaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
					return;
				isEnabled = value;
				MonoBehaviour script = this as MonoBehaviour;
				if (script != null && script.awoken && gameObject.activeInHierarchy && !destroyed)
					script.Receive(value ? "OnEnable" : "OnDisable", null);
			}
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal readonly MonoBehaviour owner;
		internal readonly string methodName;
		internal object waitingOn;
		internal long resumeAt;
		internal int yieldedFrame;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			this.methodName = methodName;
			stack.Push(routine);
		}

		internal bool Ready
		{
			get
			{
				if (yieldedFrame == Time.frameCount && !(waitingOn is Coroutine))
					return false;
				if (waitingOn is WaitForSeconds)
					return Time.ticks >= resumeAt;
				if (waitingOn is Coroutine)
					return ((Coroutine)waitingOn).done;
				return true;
			}
		}

		// Runs the routine up to its next yield.
		internal void Step()
		{
			while (stack.Count > 0)
			{
				IEnumerator top = stack.Peek();
				if (!top.MoveNext())
				{
					stack.Pop();
					continue;
				}
				object yielded = top.Current;
				if (yielded is IEnumerator)
				{
					stack.Push((IEnumerator)yielded);
					continue;
				}
				waitingOn = yielded;
				yieldedFrame = Time.frameCount;
				if (yielded is WaitForSeconds)
					resumeAt = Time.After(((WaitForSeconds)yielded).seconds);
				return;
			}
			done = true;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		internal List<Coroutine> routines = new List<Coroutine>();
		internal List<Invocation> invokes = new List<Invocation>();

		internal sealed class Invocation
		{
			internal string method;
			internal long at;
			internal float repeat;
		}

		internal override void AfterClone()
		{
			awoken = false;
			started = false;
			routines = new List<Coroutine>();
			invokes = new List<Invocation>();
		}

		// A one-parameter method takes a value of its type, or a number for a number parameter (Unity
		// matches by name and count; the number is widened as reflection does).
		static MethodInfo FindMethod(Type type, string name, object value)
		{
			MethodInfo zero = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name)
						continue;
					ParameterInfo[] p = m.GetParameters();
					if (p.Length == 1 && value != null && (p[0].ParameterType.IsInstanceOfType(value) || p[0].ParameterType.IsPrimitive && value.GetType().IsPrimitive))
						return m;
					if (p.Length == 0 && zero == null)
						zero = m;
				}
			return zero;
		}

		// Calls the named method if this script has it; true when it did.
		internal bool Receive(string methodName, object value)
		{
			MethodInfo m = FindMethod(GetType(), methodName, value);
			if (m == null)
				return false;
			object result = Call(m, value);
			if (result is IEnumerator)
				Begin((IEnumerator)result, methodName);
			return true;
		}

		static object Call(MethodInfo m, object[] args, object target)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		object Call(MethodInfo m, object value)
		{
			return Call(m, m.GetParameters().Length == 1 ? new[] { value } : null, this);
		}

		Coroutine Begin(IEnumerator routine, string methodName)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, routine, methodName);
			routines.Add(c);
			c.Step();
			if (c.done)
				routines.Remove(c);
			return c;
		}

		internal void StepRoutines()
		{
			foreach (Coroutine c in routines.ToList())
			{
				if (!routines.Contains(c) || destroyed || !gameObject.activeInHierarchy || !c.Ready)
					continue;
				c.Step();
				if (c.done)
					routines.Remove(c);
			}
		}

		internal void StopRoutines()
		{
			foreach (Coroutine c in routines)
				c.done = true;
			routines.Clear();
		}

		internal void StepInvokes()
		{
			foreach (Invocation i in invokes.ToList())
			{
				if (destroyed || !invokes.Contains(i) || Time.ticks < i.at)
					continue;
				if (i.repeat > 0)
					i.at += Time.Ticks(i.repeat);
				else
					invokes.Remove(i);
				// If the script lacks the method, it is passed over here with no message; Unity
				// logs an error that the invoked method couldn't be called.
				Receive(i.method, null);
			}
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Begin(routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = FindMethod(GetType(), methodName, value);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			if (!gameObject.activeInHierarchy)
				return Begin(null, methodName);
			return Begin((IEnumerator)Call(m, value), methodName);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in routines.Where(r => r.methodName == methodName).ToList())
			{
				c.done = true;
				routines.Remove(c);
			}
		}

		public void Invoke(string methodName, float time)
		{
			invokes.Add(new Invocation { method = methodName, at = Time.After(time) });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			// Here a repeat rate of zero or less makes this a single call; Unity refuses such a
			// rate with an exception.
			invokes.Add(new Invocation { method = methodName, at = Time.After(time), repeat = repeatRate });
		}

		public void CancelInvoke()
		{
			invokes.Clear();
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
