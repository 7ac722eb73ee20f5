// Stand-in for UnityEngine.Object, GameObject, Component and the attributes the scripts carry:
// own code with Unity's names. Objects live in the stand-in world (Engine.cs); a destroyed
// object compares equal to null and converts to false, as in Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public string name
		{
			get { return this is Component ? ((Component)this).gameObject.name : objectName; }
			set { if (this is Component) ((Component)this).gameObject.name = value; else objectName = value; }
		}

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public override bool Equals(object other)
		{
			return other is Object ? this == (Object)other : other == null && IsNull(this);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0);
		}

		public static void Destroy(Object obj, float t)
		{
			if (!IsNull(obj))
				Engine.ScheduleDestroy(obj, t);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			// Unity keeps only root objects across loads and warns when given a child or a
			// component on a child; here the root of that child's tree is marked instead, so the
			// whole tree is kept.
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			if (go != null)
				go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			return Engine.World().Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = (Object)original is Component ? ((Component)(Object)original).gameObject : (GameObject)(Object)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = Cloner.CloneTree(source, null, map);
			Cloner.Remap(map);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Engine.Awaken(clone);
			return (T)map[original];
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad;
		internal bool asset;
		bool active = true;
		Transform ownTransform;

		/// <summary>
		/// Any string can be set here; Unity throws when a tag that is not defined in its tag list
		/// is assigned.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			ownTransform = new Transform();
			ownTransform.Attach(this);
			components.Add(ownTransform);
			Engine.objects.Add(this);
		}

		public Transform transform
		{
			get { return ownTransform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal bool InWorld
		{
			get { return !destroyed && !transform.root.gameObject.asset; }
		}

		public void SetActive(bool value)
		{
			if (active == value)
				return;
			bool was = activeInHierarchy;
			if (!value && was)
				Engine.Deactivate(this);
			active = value;
			if (value && activeInHierarchy)
				Engine.Awaken(this);
		}

		public bool CompareTag(string t)
		{
			// A tag that is not defined just compares unequal here; Unity reports an error for
			// such a tag.
			return tag == t;
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type needed in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if (needed != null && GetComponent(needed) == null)
						AddComponent(needed);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.Attach(this);
			Serialization.Prepare(c);
			components.Add(c);
			if (activeInHierarchy)
				Engine.Awaken(c);
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(string type)
		{
			return components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);
		}

		public Component GetComponentInChildren(Type type)
		{
			return GetComponentsInChildren(type).FirstOrDefault();
		}

		public Component[] GetComponentsInChildren(Type type)
		{
			List<Component> found = new List<Component>();
			Collect(this, type, found);
			return found.ToArray();
		}

		static void Collect(GameObject go, Type type, List<Component> found)
		{
			if (!go.activeInHierarchy)
				return;
			found.AddRange(go.components.Where(c => !c.destroyed && type.IsInstanceOfType(c)));
			foreach (Transform child in go.transform.children)
				Collect(child.gameObject, type, found);
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy)
				foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
					if (!b.destroyed && b.Receive(methodName, value))
						received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			return Engine.World().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindWithTag(string tag)
		{
			// A tag that is not defined gives null here, unlike Unity, which throws.
			return Engine.World().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.World().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		GameObject owner;

		internal void Attach(GameObject go)
		{
			owner = go;
		}

		public GameObject gameObject
		{
			get { return owner; }
		}

		public Transform transform
		{
			get { return owner.transform; }
		}

		public string tag
		{
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		public bool CompareTag(string t)
		{
			return owner.tag == t;
		}

		public Component GetComponent(Type type)
		{
			return owner.GetComponent(type);
		}

		public T GetComponent<T>()
		{
			return owner.GetComponent<T>();
		}

		public Component GetComponent(string type)
		{
			return owner.GetComponent(type);
		}

		public Component GetComponentInChildren(Type type)
		{
			return owner.GetComponentInChildren(type);
		}

		public Component[] GetComponentsInChildren(Type type)
		{
			return owner.GetComponentsInChildren(type);
		}

		public void SendMessage(string methodName)
		{
			owner.SendMessage(methodName);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			owner.SendMessage(methodName, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			owner.SendMessage(methodName, value, options);
		}

		internal object CloneMembers()
		{
			return MemberwiseClone();
		}

		internal virtual void AfterClone()
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public Type m_Type1;
		public Type m_Type2;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}

		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3)
		{
			m_Type0 = requiredComponent;
			m_Type1 = requiredComponent2;
			m_Type2 = requiredComponent3;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	// What Unity's serializer does to a new component: serialized fields of [Serializable] classes,
	// arrays, lists and strings are never null.
	static class Serialization
	{
		internal static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		static bool Serialized(FieldInfo f)
		{
			return (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false);
		}

		internal static bool PlainSerializable(Type t)
		{
			return t.IsClass && !typeof(Object).IsAssignableFrom(t) && t != typeof(string) && !t.IsArray
				&& t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);
		}

		internal static void Prepare(object target)
		{
			if (target is Component && target.GetType().Namespace == "UnityEngine")
				return;
			foreach (FieldInfo f in Fields(target.GetType()))
			{
				if (!Serialized(f) || f.GetValue(target) != null)
					continue;
				Type t = f.FieldType;
				if (t == typeof(string))
					f.SetValue(target, "");
				else if (t.IsArray)
					f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
					f.SetValue(target, Activator.CreateInstance(t));
				else if (PlainSerializable(t) && t.GetConstructor(Type.EmptyTypes) != null)
				{
					object value = Activator.CreateInstance(t);
					Prepare(value);
					f.SetValue(target, value);
				}
			}
		}
	}

	// Instantiate's copy: the whole tree with its components, field values copied, and references to
	// parts of the original pointed at the clone's parts.
	static class Cloner
	{
		static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		internal static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject clone = new GameObject(parent == null ? source.name + "(Clone)" : source.name);
			clone.tag = source.tag;
			clone.layer = source.layer;
			if (!source.activeSelf)
				clone.SetActive(false);
			map[source] = clone;
			map[source.transform] = clone.transform;
			clone.transform.localPosition = source.transform.localPosition;
			clone.transform.localRotation = source.transform.localRotation;
			clone.transform.localScale = source.transform.localScale;
			if (parent != null)
				clone.transform.SetParentLocal(parent);
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed)
					continue;
				// This copies every field of the original, private and non-serialized ones too;
				// Unity's Instantiate copies only serialized fields, so the others start from the
				// type's initializers.
				Component copy = (Component)c.CloneMembers();
				copy.Attach(clone);
				copy.AfterClone();
				clone.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children.ToList())
				CloneTree(child.gameObject, clone.transform, map);
			return clone;
		}

		internal static void Remap(Dictionary<Object, Object> map)
		{
			foreach (Object o in map.Values.ToList())
				if (o is Component && !(o is Transform))
					RemapFields(o, map);
		}

		static void RemapFields(object target, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Serialization.Fields(target.GetType()))
				f.SetValue(target, Copy(f.GetValue(target), map));
		}

		static object Copy(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null))
				return map.ContainsKey(o) ? map[o] : o;
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(Copy(copy.GetValue(i), map), i);
				return copy;
			}
			if (value != null && Serialization.PlainSerializable(value.GetType()))
			{
				object copy = memberwise.Invoke(value, null);
				RemapFields(copy, map);
				return copy;
			}
			return value;
		}
	}
}
