// Stand-in for the Unity engine: reads a view file (<path>.prefab.json) into a prefab GameObject (plain stand-in, not Unity's code).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	// { "name", "active", "tag", "layer", "position": [x,y,z], "rotation": [x,y,z], "scale": [x,y,z],
	//   "components": [ { "type": "UILabel", "fields": { "text": "Hi", "target": "@Path/To/Child", "atlas": "Atlases/Main" } } ],
	//   "children": [ ... ] }
	// "@path" is relative to the view's root ("@" alone is the root); "@path:Type" names a component there.
	// A string for any other Object-typed member is loaded with Resources.Load.
	internal static class ViewLoader
	{
		internal static GameObject LoadPrefab(string file)
		{
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
			{
				bool was = Engine.sBuildingPrefab;
				Engine.sBuildingPrefab = true;
				try { return Build(doc.RootElement, Path.GetFileName(file)); }
				catch (Exception e) { Debug.LogError("View " + file + ": " + e.Message); return null; }
				finally { Engine.sBuildingPrefab = was; }
			}
		}

		static GameObject Build(JsonElement rootJson, string fallbackName)
		{
			List<KeyValuePair<Component, JsonElement>> pending = new List<KeyValuePair<Component, JsonElement>>();
			GameObject root = Node(rootJson, null, fallbackName, pending);
			foreach (KeyValuePair<Component, JsonElement> p in pending)
				foreach (JsonProperty f in p.Value.EnumerateObject())
				{
					try { SetMember(p.Key, f.Name, f.Value, root); }
					catch (Exception e) { Debug.LogError("View field " + p.Key.GetType().Name + "." + f.Name + ": " + e.Message); }
				}
			return root;
		}

		static GameObject Node(JsonElement j, Transform parent, string fallbackName, List<KeyValuePair<Component, JsonElement>> pending)
		{
			JsonElement v;
			GameObject go = new GameObject(j.TryGetProperty("name", out v) ? v.GetString() : fallbackName);
			if (j.TryGetProperty("tag", out v)) go.tag = v.GetString();
			if (j.TryGetProperty("layer", out v)) go.layer = v.GetInt32();
			if (j.TryGetProperty("active", out v)) go.mActiveSelf = v.GetBoolean();
			Transform t = go.transform;
			if ((object)parent != null) t.SetParent(parent, false);
			if (j.TryGetProperty("position", out v)) t.localPosition = (Vector3)Convert(v, typeof(Vector3), null);
			if (j.TryGetProperty("rotation", out v)) t.localEulerAngles = (Vector3)Convert(v, typeof(Vector3), null);
			if (j.TryGetProperty("scale", out v)) t.localScale = (Vector3)Convert(v, typeof(Vector3), null);
			List<Component> listed = new List<Component>();
			if (j.TryGetProperty("components", out v))
				foreach (JsonElement c in v.EnumerateArray())
				{
					string typeName = c.GetProperty("type").GetString();
					Type type = Engine.FindType(typeName);
					if (type == null || !typeof(Component).IsAssignableFrom(type)) { Debug.LogError("View: unknown component type " + typeName); continue; }
					// a component already added through RequireComponent is reused once
					Component comp = go.mComponents.Find(x => x.GetType() == type && !listed.Contains(x));
					if ((object)comp == null) comp = go.AddComponent(type);
					listed.Add(comp);
					JsonElement fields;
					if (c.TryGetProperty("fields", out fields)) pending.Add(new KeyValuePair<Component, JsonElement>(comp, fields));
				}
			if (j.TryGetProperty("children", out v))
				foreach (JsonElement c in v.EnumerateArray()) Node(c, t, "GameObject", pending);
			return go;
		}

		static void SetMember(Component target, string name, JsonElement value, GameObject root)
		{
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			// Unlike Unity's serializer, which fills only public or [SerializeField] fields by
			// their exact name, this writes a settable property before a field, private members
			// too. It walks from the component's own type up through its bases, first by exact
			// name and then, on a second pass, ignoring case.
			for (int pass = 0; pass < 2; pass++)
			{
				StringComparison cmp = pass == 0 ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
				for (Type t = target.GetType(); t != null && t != typeof(Object); t = t.BaseType)
				{
					foreach (PropertyInfo p in t.GetProperties(all | BindingFlags.DeclaredOnly))
						if (string.Equals(p.Name, name, cmp) && p.CanWrite && p.GetIndexParameters().Length == 0)
						{
							p.SetValue(target, Convert(value, p.PropertyType, root));
							return;
						}
					foreach (FieldInfo f in t.GetFields(all | BindingFlags.DeclaredOnly))
						if (string.Equals(f.Name, name, cmp) && !f.IsInitOnly)
						{
							f.SetValue(target, Convert(value, f.FieldType, root));
							return;
						}
				}
			}
			throw new MissingMemberException(target.GetType().Name, name);
		}

		static object Convert(JsonElement v, Type type, GameObject root)
		{
			if (v.ValueKind == JsonValueKind.Null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
			if (type == typeof(bool)) return v.GetBoolean();
			if (type.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(type, v.GetString(), true) : Enum.ToObject(type, v.GetInt64());
			if (type.IsPrimitive || type == typeof(decimal)) return System.Convert.ChangeType(v.GetDouble(), type);
			if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Vector4) || type == typeof(Color) || type == typeof(Color32)
				|| type == typeof(Rect) || type == typeof(Quaternion))
			{
				float[] n = new float[4];
				int count = 0;
				foreach (JsonElement e in v.EnumerateArray()) if (count < 4) n[count++] = (float)e.GetDouble();
				if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
				if (type == typeof(Vector3)) return new Vector3(n[0], n[1], n[2]);
				if (type == typeof(Vector4)) return new Vector4(n[0], n[1], n[2], n[3]);
				if (type == typeof(Rect)) return new Rect(n[0], n[1], n[2], n[3]);
				if (type == typeof(Quaternion)) return count == 4 ? new Quaternion(n[0], n[1], n[2], n[3]) : Quaternion.Euler(n[0], n[1], n[2]);
				Color c = new Color(n[0], n[1], n[2], count > 3 ? n[3] : 1f);
				return type == typeof(Color32) ? (object)(Color32)c : c;
			}
			if (type.IsArray)
			{
				Type et = type.GetElementType();
				Array a = Array.CreateInstance(et, v.GetArrayLength());
				int i = 0;
				foreach (JsonElement e in v.EnumerateArray()) a.SetValue(Convert(e, et, root), i++);
				return a;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)Activator.CreateInstance(type);
				foreach (JsonElement e in v.EnumerateArray()) l.Add(Convert(e, type.GetGenericArguments()[0], root));
				return l;
			}
			if (typeof(Object).IsAssignableFrom(type)) return Reference(v.GetString(), type, root);
			throw new NotSupportedException("can't set a " + type.Name + " from a view");
		}

		static Object Reference(string text, Type type, GameObject root)
		{
			if (!text.StartsWith("@"))
			{
				Object asset = Resources.Load(text, type);
				if (asset == null) Debug.LogError("View: no resource " + text + " of type " + type.Name);
				return asset;
			}
			string path = text.Substring(1), typeName = null;
			int colon = path.IndexOf(':');
			if (colon >= 0) { typeName = path.Substring(colon + 1); path = path.Substring(0, colon); }
			Transform t = path.Trim('/').Length == 0 ? root.transform : root.transform.Find(path.Trim('/'));
			if ((object)t == null) throw new ArgumentException("no child " + path);
			if (typeName != null)
			{
				Component c = t.gameObject.GetComponent(typeName);
				if ((object)c == null) throw new ArgumentException("no " + typeName + " on " + path);
				return c;
			}
			if (type == typeof(GameObject) || type == typeof(Object)) return t.gameObject;
			if (type == typeof(Transform)) return t;
			return t.gameObject.GetComponent(type);
		}
	}
}
