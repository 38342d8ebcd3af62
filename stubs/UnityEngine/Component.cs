// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour (messages, Invoke, coroutines).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject
		{
			get { return go; }
		}

		public Transform transform
		{
			get { return go?.transform; }
		}

		public override string name
		{
			get { return go?.name; }
			set { if (!(go is null)) go.name = value; }
		}

		internal virtual void ResetForCopy(GameObject owner)
		{
			go = owner;
			destroyed = false;
		}

		public T GetComponent<T>() { return go.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		bool enabledField = true;
		internal bool awoken;
		internal bool notified;
		internal bool started;

		public bool enabled
		{
			get { return enabledField; }
			set
			{
				if (enabledField == value)
					return;
				enabledField = value;
				if (Host.running && !(go is null) && go.InScene)
					Refresh();
			}
		}

		internal override void ResetForCopy(GameObject owner)
		{
			base.ResetForCopy(owner);
			awoken = false;
			notified = false;
			started = false;
		}

		// Awake the first time the object is active, then OnEnable/OnDisable as the state changes.
		internal void Refresh()
		{
			if (destroyed || !go.activeInHierarchy)
			{
				if (notified)
				{
					notified = false;
					Messages.Send(this, "OnDisable");
				}
				return;
			}
			if (!awoken)
			{
				awoken = true;
				Messages.Send(this, "Awake");
			}
			bool want = enabledField && !destroyed && go.activeInHierarchy;
			if (want && !notified)
			{
				notified = true;
				Messages.Send(this, "OnEnable");
			}
			else if (!want && notified)
			{
				notified = false;
				Messages.Send(this, "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time)
		{
			Host.AddInvoke(this, methodName, time);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null)
				return null;
			if (destroyed || !go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Host.StartCoroutine(this, routine);
		}
	}

	// Finds and calls the engine's messages (Awake, Update, ...) by reflection, at any visibility.
	static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static MethodInfo Find(Type type, string name)
		{
			if (cache.TryGetValue((type, name), out MethodInfo found))
				return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(object); t = t.BaseType)
			{
				found = t.GetMethod(name, Flags, null, Type.EmptyTypes, null);
				if (found != null)
					break;
			}
			cache[(type, name)] = found;
			return found;
		}

		internal static void Send(Behaviour b, string name)
		{
			if (!(b is MonoBehaviour mb))
				return;
			MethodInfo m = Find(b.GetType(), name);
			if (m == null)
				return;
			object result = Call(mb, m, null);
			if (result is IEnumerator routine && !mb.destroyed && mb.gameObject.activeInHierarchy)
				mb.StartCoroutine(routine);
		}

		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Host.LogException(e.InnerException ?? e);
			}
			catch (Exception e)
			{
				Host.LogException(e);
			}
			return null;
		}
	}
}
