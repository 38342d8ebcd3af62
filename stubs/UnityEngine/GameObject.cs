// Stand-in for the Unity engine: GameObject, its components and its active state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		// Every live GameObject, scene and asset, in creation order.
		internal static readonly List<GameObject> all = new List<GameObject>();

		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfField = true;
		internal bool isAsset;
		readonly Transform transformField;

		public int layer;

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

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (c is T t)
					found.Add(t);
			return found.ToArray();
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
	}
}
