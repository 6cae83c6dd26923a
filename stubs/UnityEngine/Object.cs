// Stand-in for the engine's (UnityEngine's) Object: names, destroyed objects that equal null,
// Instantiate copying a hierarchy with its field values, Destroy at the frame's end and
// DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }

		public static void Destroy(Object obj) { if (obj != null) Engine.destroyQueue.Add(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject.kept = true;
		}

		// Copies the whole hierarchy of the original with its components and their field values;
		// references into the copied hierarchy are pointed at the copies.
		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			Engine.loading++;
			GameObject copy = CopyObject(source, null, map);
			foreach (var pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			}
			copy.name = source.name + "(Clone)";
			copy.transform.position = source.transform.position;
			copy.transform.rotation = source.transform.rotation;
			copy.transform.localScale = source.transform.localScale;
			copy.active = true;
			Engine.loading--;
			Engine.Wake(copy);
			return map[original];
		}

		static GameObject CopyObject(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.tag = source.tag;
			copy.active = source.active;
			if (parent != null) copy.transform.SetParentLocal(parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				map[c] = copy.AddComponent(c.GetType());
			}
			foreach (Transform child in source.transform) CopyObject(child.gameObject, copy.transform, map);
			return copy;
		}

		// The engine copies public fields of scripts, and the state of its own components.
		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Private fields of scripts are skipped here even where Unity would copy them
					// because they carry the SerializeField attribute.
					if (f.IsNotSerialized || !(f.IsPublic || t.Namespace == "UnityEngine")) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value == null || value is string || value.GetType().IsValueType) return value;
			Object o = value as Object;
			if ((object)o != null) { Object mapped; return map.TryGetValue(o, out mapped) ? mapped : o; }
			Type t = value.GetType();
			if (t.IsArray)
			{
				Array source = (Array)value, copy = Array.CreateInstance(t.GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++) copy.SetValue(CopyValue(source.GetValue(i), map), i);
				return copy;
			}
			if (value is IList && t.IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value) copy.Add(CopyValue(item, map));
				return copy;
			}
			if (t.IsSerializable)
			{
				object copy = Activator.CreateInstance(t, true);
				CopyFields(value, copy, map);
				return copy;
			}
			// An object whose class is not marked Serializable is handed over as the same
			// reference, so both copies share it; Unity does not copy such a field and leaves the
			// clone's own initial value.
			return value;
		}
	}
}
