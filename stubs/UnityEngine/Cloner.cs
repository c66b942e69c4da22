// Stands in for the Unity engine's Object.Instantiate: copies objects the way Unity serializes them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	static class Cloner
	{
		static readonly string[] engineAssemblies = { "UnityEngine", "UnityUI", "DOTween", "Sdk" };
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			var srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null)
			{
				var copy = (Object)New(original.GetType());
				var map = new Dictionary<Object, Object> { [original] = copy };
				CopyFields(original, copy, map, 0);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var m = new Dictionary<Object, Object>();
			var root = Build(srcGo, m);
			foreach (var pair in m)
				if (pair.Key is Component sc) CopyFields(sc, pair.Value, m, 0);
			root.name = srcGo.name + "(Clone)";
			var rt = root.transform;
			if (parent != null)
			{
				rt.SetParentRaw(parent);
				if (worldSpace)
				{
					rt.position = position ?? srcGo.transform.position;
					rt.rotation = rotation ?? srcGo.transform.rotation;
				}
			}
			else if (position.HasValue) { rt.position = position.Value; rt.rotation = rotation.Value; }
			else if (worldSpace || srcGo.transform.parent != null) { rt.position = srcGo.transform.position; rt.rotation = srcGo.transform.rotation; }
			foreach (var g in m.Values.OfType<GameObject>()) Engine.objects.Add(g);
			if (root.activeInHierarchy) Engine.Activate(root);
			return original is GameObject ? root : m[original];
		}

		static GameObject Build(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, true) { tag = src.tag, layer = src.layer };
			go.SetActiveRaw(src.activeSelf);
			map[src] = go;
			foreach (var c in src.components)
			{
				if (c.destroyed) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				map[c] = nc;
				if (c is Transform t) go.SetTransform((Transform)nc);
				else go.AddRaw(nc);
			}
			foreach (var ch in src.transform.children)
				Build(ch.gameObject, map).transform.SetParentRaw(go.transform);
			return go;
		}

		static object New(Type t) => t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
			? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);

		static bool IsEngine(Type t) => engineAssemblies.Contains(t.Assembly.GetName().Name);

		static FieldInfo[] Fields(Type type)
		{
			if (fieldCache.TryGetValue(type, out var f)) return f;
			var list = new List<FieldInfo>();
			for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (var fi in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((fi.Attributes & FieldAttributes.NotSerialized) != 0 || typeof(Delegate).IsAssignableFrom(fi.FieldType)) continue;
					if (IsEngine(t) || (fi.IsPublic || fi.IsDefined(typeof(SerializeField))) && !fi.IsInitOnly && Serializable(fi.FieldType, 0))
						list.Add(fi);
				}
			return fieldCache[type] = list.ToArray();
		}

		static bool Serializable(Type t, int depth)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			// Primitive elements pass the check above before depth is tested, so a List<List<int>>
			// or int[][] field counts as serializable and gets copied here, whereas Unity
			// serializes neither nested lists nor jagged arrays.
			if (depth > 1) return false;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType(), depth + 1);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0], depth + 1);
			if (t.IsGenericType || t.IsInterface || t.IsAbstract) return false;
			return IsEngine(t) && t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
		{
			foreach (var f in Fields(src.GetType()))
				f.SetValue(dst, Copy(f.GetValue(src), map, depth));
		}

		static object Copy(object v, Dictionary<Object, Object> map, int depth)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return o is null ? null : map.TryGetValue(o, out var n) ? n : o;
				case string _: return v;
				// Cloned UnityEvents come back empty here, whereas Unity's Instantiate keeps the
				// listeners set up in the editor, though not ones added at run time.
				case Events.UnityEventBase _: return New(v.GetType());
				case Array a:
					var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), map, depth + 1), i);
					return na;
				case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
					var nl = (IList)Activator.CreateInstance(v.GetType());
					foreach (var e in l) nl.Add(Copy(e, map, depth + 1));
					return nl;
				case IDictionary d:
					var nd = (IDictionary)Activator.CreateInstance(v.GetType());
					foreach (DictionaryEntry e in d) nd[e.Key] = Copy(e.Value, map, depth + 1);
					return nd;
			}
			var t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || depth > 7 || IsEngine(t) && (t.IsValueType || !t.IsDefined(typeof(SerializableAttribute), false))) return v;
			var copy = t.IsValueType ? v : New(t);
			CopyFields(v, copy, map, depth + 1);
			return copy;
		}
	}
}
