// Stand-in for the Unity engine: GameObject, its components and its active state.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public sealed class GameObject : Object
	{
		// Every live GameObject, scene and asset, in creation order.
		internal static readonly List<GameObject> all = new List<GameObject>();

		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfField = true;
		internal bool isAsset;
		readonly Transform transformField;

		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			transformField = new Transform();
			transformField.go = this;
			components.Add(transformField);
			all.Add(this);
		}

		public Transform transform
		{
			get { return transformField; }
		}

		public bool activeSelf
		{
			get { return activeSelfField; }
		}

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transformField; !(t is null); t = t.parentField)
					if (!t.go.activeSelfField)
						return false;
				return true;
			}
		}

		// A scene object: not destroyed and not part of a registered asset.
		internal bool InScene
		{
			get
			{
				if (destroyed)
					return false;
				for (Transform t = transformField; !(t is null); t = t.parentField)
					if (t.go.isAsset)
						return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelfField == value)
				return;
			activeSelfField = value;
			RefreshTree(this);
		}

		// Brings every behaviour of go and its descendants in line with their active state:
		// Awake once, then OnEnable/OnDisable as the state changes.
		internal static void RefreshTree(GameObject go)
		{
			if (!Host.running || !go.InScene)
				return;
			bool active = go.activeInHierarchy;
			foreach (Component c in go.components.ToArray())
				if (c is Behaviour b && !b.destroyed)
					b.Refresh();
			if (!active)
				Host.StopCoroutinesOn(go);
			foreach (Transform child in go.transformField.children.ToArray())
				RefreshTree(child.go);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t)
					return t;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (c is T t)
					found.Add(t);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T[] found = GetComponentsInChildren<T>(false);
			return found.Length > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			CollectInChildren(this, includeInactive, found);
			return found.ToArray();
		}

		static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !go.activeInHierarchy)
				return;
			foreach (Component c in go.components)
				if (c is T t)
					found.Add(t);
			foreach (Transform child in go.transformField.children)
				CollectInChildren(child.go, includeInactive, found);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform) || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
				throw new ArgumentException("Can't add component of type " + type.Name);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			if (c is Behaviour b && Host.running && InScene)
				b.Refresh();
			return c;
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		// Calls the method on every MonoBehaviour of this object (messages are not sent to inactive objects).
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!activeInHierarchy || destroyed)
				return;
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || c.destroyed)
					continue;
				MethodInfo m = Messages.FindWithArgument(c.GetType(), methodName, value);
				if (m == null)
					continue;
				received = true;
				Messages.Call(mb, m, m.GetParameters().Length == 1 ? new object[] { value } : null);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}
}
