// Stand-in for the Unity engine: Object (name, Instantiate as a deep copy, deferred Destroy, null after destruction).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed;
			bool bNull = b is null || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			if (other == null)
				return destroyed;
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		internal Object RawClone()
		{
			return (Object)MemberwiseClone();
		}

		public static Object Instantiate(Object original)
		{
			if (original is null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is GameObject go)
				return Cloner.CloneTree(go, null);
			if (original is Component c)
				return Cloner.CloneTree(c.gameObject, c);
			// Objects other than GameObjects, Components and Materials come out as shallow member
			// copies here, so their reference fields stay shared with the original, where Unity
			// copies the serialized data into the new object.
			Object copy = original is Material m ? new Material(m) : original.RawClone();
			copy.destroyed = false;
			copy.name = original.name + "(Clone)";
			return copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			Transform t = copy is GameObject g ? g.transform : (copy as Component)?.transform;
			if (!(t is null))
			{
				t.position = position;
				t.rotation = rotation;
			}
			return copy;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (obj is null)
				return;
			Host.QueueDestroy(obj, Time.time + Math.Max(0f, t));
		}

		public static void DestroyImmediate(Object obj)
		{
			if (!(obj is null))
				Host.DestroyNow(obj, true);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			T[] all = FindObjectsOfType<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject go in GameObject.all.ToArray())
			{
				if (!go.InScene || !go.activeInHierarchy)
					continue;
				if (go is T g)
					found.Add(g);
				foreach (Component c in go.components)
					if (c is T t && !c.destroyed)
						found.Add(t);
			}
			return found.ToArray();
		}
	}

	// The deep copy behind Instantiate: new objects for the whole hierarchy, then every reference into
	// the original hierarchy is repointed to its copy.
	static class Cloner
	{
		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		internal static Object CloneTree(GameObject root, Component wanted)
		{
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<GameObject> originals = new List<GameObject>();
			Collect(root, originals);
			foreach (GameObject og in originals)
			{
				GameObject ng = new GameObject(og.name);
				ng.activeSelfField = og.activeSelfField;
				ng.layer = og.layer;
				ng.transform.localPosition = og.transform.localPosition;
				ng.transform.localRotation = og.transform.localRotation;
				ng.transform.localScale = og.transform.localScale;
				map[og] = ng;
				map[og.transform] = ng.transform;
				Transform op = og.transform.parentField;
				if (!ReferenceEquals(og, root) && !(op is null))
				{
					Transform np = (Transform)map[op];
					ng.transform.parentField = np;
					np.children.Add(ng.transform);
				}
			}
			List<Component> copies = new List<Component>();
			foreach (GameObject og in originals)
			{
				GameObject ng = (GameObject)map[og];
				foreach (Component c in og.components)
				{
					if (c is Transform || c.destroyed)
						continue;
					// The component copy starts with every field of the original, private and
					// non-serialized ones included, and RemapFields later repoints references in
					// all of them, where Unity's Instantiate carries over only serialized fields.
					Component nc = (Component)c.RawClone();
					nc.ResetForCopy(ng);
					ng.components.Add(nc);
					map[c] = nc;
					copies.Add(nc);
				}
			}
			foreach (Component nc in copies)
				RemapFields(nc, map);
			GameObject copyRoot = (GameObject)map[root];
			copyRoot.name = root.name + "(Clone)";
			if (Host.running && copyRoot.activeInHierarchy)
				GameObject.RefreshTree(copyRoot);
			return wanted is null ? copyRoot : (Object)map[wanted];
		}

		static void Collect(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go.transform.children)
				Collect(child.gameObject, list);
		}

		static bool IsEngineCore(Type t)
		{
			return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(GameObject);
		}

		static void RemapFields(object obj, Dictionary<object, object> map)
		{
			for (Type t = obj.GetType(); t != null && t != typeof(object) && !IsEngineCore(t); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.FieldType.IsValueType)
						continue;
					object v = f.GetValue(obj);
					if (v == null)
						continue;
					object nv = Map(v, map);
					if (!ReferenceEquals(nv, v))
						f.SetValue(obj, nv);
				}
			}
		}

		static bool CopiedByValue(Type t)
		{
			return t.IsClass && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
				&& t.IsDefined(typeof(SerializableAttribute), false)
				&& (t.Namespace == null || !t.Namespace.StartsWith("System"));
		}

		static bool ListElementMapped(Type e)
		{
			return typeof(Object).IsAssignableFrom(e) || e.IsInterface || e == typeof(object) || CopiedByValue(e);
		}

		static object Map(object v, Dictionary<object, object> map)
		{
			if (v is Object)
				return map.TryGetValue(v, out object m) ? m : v;
			if (map.TryGetValue(v, out object done))
				return done;
			Type t = v.GetType();
			if (v is Array a)
			{
				Array copy = (Array)a.Clone();
				map[v] = copy;
				if (a.Rank == 1 && !t.GetElementType().IsValueType)
					for (int i = 0; i < copy.Length; i++)
					{
						object e = copy.GetValue(i);
						if (e != null)
							copy.SetValue(Map(e, map), i);
					}
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && ListElementMapped(t.GetGenericArguments()[0]))
			{
				IList list = (IList)Activator.CreateInstance(t);
				map[v] = list;
				foreach (object e in (IList)v)
					list.Add(e == null ? null : Map(e, map));
				return list;
			}
			if (CopiedByValue(t))
			{
				object copy = memberwiseClone.Invoke(v, null);
				map[v] = copy;
				RemapFields(copy, map);
				return copy;
			}
			// A List of value types or strings is returned as it stands, so the clone shares the
			// very same list with the original, where Unity gives a clone its own copy of a
			// serialized list.
			return v;
		}
	}
}
