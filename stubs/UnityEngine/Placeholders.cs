// Part of the Unity engine stand-in (Unity engine, not available here): what the scene and prefab
// files would have given a script's inspector fields. When the scene loads (an inactive object's
// scripts too) and before a later script's Awake, a null serialized field
// (public, or private with [SerializeField]) of the game's scripts is filled: strings become "",
// arrays empty, lists new (as Unity's serializer does); an Object field (a prefab) a blank prefab; a GameObject, Transform or component field
// gets the scene's object of that type when it is one of the game's scripts, else a blank child
// named after the field carrying it; a TextAsset field is read from Resources/<Class>_<field>.txt if that file is there.
// Instantiate copies the serialized fields the same way, pointing references inside the copied
// tree at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Placeholders
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// The stand-in libraries keep their own defaults; only the game's scripts are filled.
		static bool IsStandIn(Type t)
		{
			string asm = t.Assembly.GetName().Name;
			return asm == "UnityEngine" || asm == "NGUI" || asm == "Plugins";
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			if (typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
		}

		internal static void Fill(Component c)
		{
			for (Type t = c.GetType(); t != null && !IsStandIn(t); t = t.BaseType)
				foreach (var f in t.GetFields(Fields))
				{
					if (!Serialized(f) || f.FieldType.IsValueType || f.GetValue(c) != null) continue;
					object v = Make(c, t, f.FieldType, f.Name, 0);
					if (v != null) f.SetValue(c, v);
					if (c.isDestroyed) return;
				}
		}

		static object Make(Component c, Type declaring, Type ft, string fieldName, int depth)
		{
			if (ft == typeof(string)) return "";
			if (ft.IsArray) return ft.GetArrayRank() == 1 && Kept(ft.GetElementType()) ? Array.CreateInstance(ft.GetElementType(), 0) : null;
			if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return Kept(ft.GetGenericArguments()[0]) ? Activator.CreateInstance(ft) : null;
			if (ft == typeof(TextAsset))
				return c == null ? null : Resources.LoadText(c.GetType().Name + "_" + fieldName) ?? Resources.LoadText(declaring.Name + "_" + fieldName);
			if (c != null)
			{
				if (ft == typeof(GameObject)) return Blank(c, fieldName);
				if (ft == typeof(Transform)) return Blank(c, fieldName).transform;
				if (ft == typeof(Object)) return Resources.BlankPrefab(fieldName); // a prefab reference
				if (typeof(Component).IsAssignableFrom(ft))
				{
					// A game script (a manager, a panel) is the scene's one object of that type; a widget,
					// renderer or other engine or NGUI part is the script's own blank child.
					if (!IsStandIn(ft))
						foreach (var o in EngineHost.FindObjects(ft, true)) return o;
					if (ft.IsAbstract) return null;
					return Blank(c, fieldName).AddComponent(ft);
				}
			}
			if (IsPlainSerializable(ft) && depth < 7)
			{
				object o = New(ft);
				FillPlain(c, o, depth + 1);
				return o;
			}
			return null;
		}

		// A [Serializable] class inside a script: its fields are filled for the script that holds it.
		static void FillPlain(Component owner, object o, int depth)
		{
			for (Type t = o.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(Fields))
				{
					if (!Serialized(f) || f.FieldType.IsValueType || f.GetValue(o) != null) continue;
					object v = Make(owner, t, f.FieldType, f.Name, depth);
					if (v != null) f.SetValue(o, v);
				}
		}

		// An element type the serializer keeps (else the array or list stays null, as in Unity).
		static bool Kept(Type t)
		{
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (t.IsValueType && t.Namespace == "UnityEngine") || t.IsDefined(typeof(SerializableAttribute), false);
		}

		// A [Serializable] class of the game (not an engine object, not a .NET library type).
		static bool IsPlainSerializable(Type t)
		{
			return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t)
				&& t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t);
		}

		static object New(Type t)
		{
			return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true)
				: RuntimeHelpers.GetUninitializedObject(t);
		}

		static GameObject Blank(Component c, string name)
		{
			var go = new GameObject(name) { isPlaceholder = true, layer = c.gameObject.layer };
			go.transform.SetParent(c.transform, false);
			return go;
		}

		// ---- Instantiate ----

		internal static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool game = !IsStandIn(t);
				foreach (var f in t.GetFields(Fields))
				{
					if (f.IsStatic || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					object v = f.GetValue(src);
					if (!game) f.SetValue(dst, CopyLoose(v, map));
					else if (Serialized(f) && TryCopy(v, f.FieldType, map, 0, out object copy)) f.SetValue(dst, copy);
				}
			}
			dst.OnCloned(src);
		}

		static Object Remap(Object o, Dictionary<Object, Object> map) => map.TryGetValue(o, out var m) ? m : o;

		// Serialized values as Unity copies them; false for what it does not copy.
		static bool TryCopy(object v, Type type, Dictionary<Object, Object> map, int depth, out object result)
		{
			result = v;
			switch (v)
			{
				case null: return true;
				case Object o: result = Remap(o, map); return true;
				case string _: return true;
			}
			Type vt = v.GetType();
			if (vt.IsValueType) return true;
			if (v is Array a && vt.GetArrayRank() == 1)
			{
				var arr = Array.CreateInstance(vt.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
					arr.SetValue(TryCopy(a.GetValue(i), vt.GetElementType(), map, depth + 1, out var e) ? e : a.GetValue(i), i);
				result = arr;
				return true;
			}
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(vt);
				foreach (var item in (IList)v)
					list.Add(TryCopy(item, vt.GetGenericArguments()[0], map, depth + 1, out var e) ? e : item);
				result = list;
				return true;
			}
			if (IsPlainSerializable(vt) && depth < 7)
			{
				object o = New(vt);
				for (Type t = vt; t != null && t != typeof(object); t = t.BaseType)
					foreach (var f in t.GetFields(Fields))
						if (Serialized(f) && TryCopy(f.GetValue(v), f.FieldType, map, depth + 1, out var fv)) f.SetValue(o, fv);
				result = o;
				return true;
			}
			return false;
		}

		// The stand-ins' own state: every field, with references into the copied tree redirected, inside
		// the stand-ins' plain objects (a tween's EventDelegates) too, which are copied as Unity's serializer does.
		static object CopyLoose(object v, Dictionary<Object, Object> map, int depth = 0)
		{
			switch (v)
			{
				case Object o: return Remap(o, map);
				case Array a when a.Rank == 1:
				{
					var arr = (Array)a.Clone();
					for (int i = 0; i < arr.Length; i++) arr.SetValue(CopyLoose(arr.GetValue(i), map, depth + 1), i);
					return arr;
				}
				case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
				{
					var list = (IList)Activator.CreateInstance(v.GetType());
					foreach (var item in l) list.Add(CopyLoose(item, map, depth + 1));
					return list;
				}
				case object p when p.GetType().IsClass && IsStandIn(p.GetType()) && depth < 7:
				{
					object o = New(p.GetType());
					for (Type t = p.GetType(); t != null && t != typeof(object); t = t.BaseType)
						foreach (var f in t.GetFields(Fields))
							if (!f.IsStatic) f.SetValue(o, CopyLoose(f.GetValue(p), map, depth + 1));
					return o;
				}
				default: return v;
			}
		}
	}
}
