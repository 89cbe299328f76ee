// Stand-in for Unity's engine: Instantiate, which clones a hierarchy with its components and points
// references inside the clone at the clone. Scripts get their serialized fields copied, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal sealed class Cloner
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		readonly Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
		readonly List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			ScriptableObject so = original as ScriptableObject;
			if (so != null)
			{
				ScriptableObject copy = ScriptableObject.CreateInstance(so.GetType());
				new Cloner().CopySerialized(so, copy, typeof(ScriptableObject));
				copy.name = so.name + "(Clone)";
				return copy;
			}
			GameObject source = original as GameObject;
			if (source == null) source = ((Component)original).gameObject;
			Cloner cloner = new Cloner();
			Engine.BeginBuild();
			try
			{
				GameObject root = cloner.CloneTree(source, null);
				foreach (KeyValuePair<Component, Component> pair in cloner.pairs) pair.Value.CopyFrom(pair.Key, cloner);
				root.name = source.name + "(Clone)";
				root.transform.position = position.HasValue ? position.Value : source.transform.position;
				root.transform.rotation = rotation.HasValue ? rotation.Value : source.transform.rotation;
				return cloner.map[original];
			}
			finally { Engine.EndBuild(); }
		}

		GameObject CloneTree(GameObject source, Transform parent)
		{
			GameObject go = new GameObject(source.name);
			go.m_Active = source.m_Active;
			go.tag = source.tag;
			go.layer = source.layer;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.SetParentLocal(parent);
			pairs.Add(new KeyValuePair<Component, Component>(source.transform, go.transform));
			foreach (Component c in source.m_Components)
			{
				if (c is Transform || !c) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.m_GameObject = go;
				go.m_Components.Add(copy);
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Component c in go.m_Components)
				if (!(c is Transform)) Engine.Added(c);
			foreach (Transform child in source.transform.m_Children)
				CloneTree(child.gameObject, go.transform);
			return go;
		}

		// A reference to an object inside the cloned hierarchy becomes its copy; lists and arrays are copied.
		internal object Map(object value)
		{
			// A null field stays null here. Unity's serializer does not keep null for a list, an
			// array or a serializable class: after Instantiate the clone holds an empty list or
			// array, or a newly built instance.
			if (value == null) return null;
			Object obj = value as Object;
			if (!ReferenceEquals(obj, null))
			{
				Object mapped;
				return map.TryGetValue(obj, out mapped) ? mapped : obj;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(Map(array.GetValue(i)), i);
				return copy;
			}
			Type type = value.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value) list.Add(Map(item));
				return list;
			}
			// A serializable struct takes the branch below and is returned as it stands. So a
			// reference inside it to an object of the cloned hierarchy still points at the
			// original in this stub, whereas Unity points it at the clone.
			if (type.IsClass && type != typeof(string) && Storable(type))
			{
				object copy = type.GetConstructor(Declared & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(type, true)
					: System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
				CopySerialized(value, copy, typeof(object));
				return copy;
			}
			return value;
		}

		// Copies the fields Unity serializes: public or [SerializeField], of a type it can store.
		internal void CopySerialized(object source, object target, Type stop)
		{
			for (Type t = source.GetType(); t != null && t != stop; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Declared))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Storable(f.FieldType))
						f.SetValue(target, Map(f.GetValue(source)));
		}

		// Copies every field a built-in component declares.
		internal void CopyAll(object source, object target)
		{
			for (Type t = source.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Declared))
					if (!f.IsInitOnly) f.SetValue(target, Map(f.GetValue(source)));
		}

		static bool Storable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Storable(t.GetElementType()) && !t.GetElementType().IsArray;
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Storable(t.GetGenericArguments()[0]);
			if (t.Assembly == typeof(Object).Assembly) return t.IsValueType;
			if (t.Assembly == typeof(object).Assembly || typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface) return false;
			return t.IsDefined(typeof(SerializableAttribute), false);
		}
	}
}
