// Stand-in for the Unity engine's PlayerPrefs and JsonUtility: plain working code, not Unity's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
	// Keys and string values kept in one JSON object in the file at `path`, written on every change.
	public static class PlayerPrefs
	{
		public static string path = "playerprefs.txt";

		static Dictionary<string, string> values;
		static string loadedFrom;

		static Dictionary<string, string> Store
		{
			get
			{
				if (values == null || loadedFrom != path) Reload();
				return values;
			}
		}

		static void Reload()
		{
			loadedFrom = path;
			values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
		}

		/// <summary>
		/// Private here and run after every change; Unity's PlayerPrefs.Save is public, and
		/// otherwise Unity writes changes when the application quits.
		/// </summary>
		static void Save()
		{
			File.WriteAllText(path, JsonSerializer.Serialize(Store));
		}

		// A missing key gives "".
		public static string GetString(string key)
		{
			string value;
			if (Store.TryGetValue(key, out value)) return value;
			return "";
		}

		public static void SetString(string key, string value)
		{
			Store[key] = value ?? "";
			Save();
		}

		public static bool HasKey(string key)
		{
			return Store.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			if (Store.Remove(key)) Save();
		}

		public static void DeleteAll()
		{
			Store.Clear();
			Save();
		}
	}

	// Public fields and [SerializeField] private fields of [Serializable] types, by reflection.
	public static class JsonUtility
	{
		const int MaxDepth = 10;

		// The objects written by their instance id, read back as the same object while it lives.
		static readonly Dictionary<int, WeakReference<Object>> written = new Dictionary<int, WeakReference<Object>>();

		public static string ToJson(object obj)
		{
			if (obj == null) return "";
			JsonWriterOptions options = new JsonWriterOptions();
			options.Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping;
			using (MemoryStream stream = new MemoryStream())
			{
				using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, options))
				{
					WriteObject(writer, obj.GetType(), obj, 0);
				}
				return System.Text.Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		public static T FromJson<T>(string json)
		{
			if (string.IsNullOrEmpty(json)) return default(T);
			// A type derived from Object is made here like any other type, while Unity's FromJson
			// throws for MonoBehaviour and ScriptableObject types.
			object obj = Create(typeof(T));
			using (JsonDocument doc = JsonDocument.Parse(json))
			{
				ReadFields(doc.RootElement, obj);
			}
			return (T)obj;
		}

		// Uses the parameterless constructor when the type has one, else a blank instance.
		static object Create(Type type)
		{
			if (type.IsValueType) return Activator.CreateInstance(type);
			ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (ctor != null) return ctor.Invoke(null);
			return RuntimeHelpers.GetUninitializedObject(type);
		}

		// Base class fields first.
		static List<FieldInfo> Fields(Type type)
		{
			List<FieldInfo> fields = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
			{
				List<FieldInfo> own = new List<FieldInfo>();
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// A public readonly field passes this filter and is serialized, and
					// [NonSerialized] is not checked, while Unity's JsonUtility leaves both kinds
					// of field out.
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
					if (!IsSupported(ElementType(f.FieldType) ?? f.FieldType)) continue;
					own.Add(f);
				}
				fields.InsertRange(0, own);
			}
			return fields;
		}

		// The element type of an array or List<T>, else null.
		static Type ElementType(Type t)
		{
			if (t.IsArray) return t.GetElementType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return t.GetGenericArguments()[0];
			return null;
		}

		static bool IsSerializableClass(Type t)
		{
			if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
			return t.IsDefined(typeof(SerializableAttribute), false);
		}

		static bool IsSupported(Type t)
		{
			return t.IsPrimitive || t == typeof(string) || t.IsEnum || typeof(Object).IsAssignableFrom(t) || IsSerializableClass(t);
		}

		static void WriteObject(Utf8JsonWriter writer, Type type, object obj, int depth)
		{
			writer.WriteStartObject();
			if (depth <= MaxDepth)
			{
				if (obj == null) obj = Create(type);
				foreach (FieldInfo f in Fields(type))
				{
					writer.WritePropertyName(f.Name);
					WriteValue(writer, f.FieldType, f.GetValue(obj), depth);
				}
			}
			writer.WriteEndObject();
		}

		static void WriteValue(Utf8JsonWriter writer, Type type, object value, int depth)
		{
			Type element = ElementType(type);
			if (element != null)
			{
				writer.WriteStartArray();
				if (value != null)
				{
					foreach (object item in (IEnumerable)value) WriteValue(writer, element, item, depth);
				}
				writer.WriteEndArray();
			}
			else if (type == typeof(string))
			{
				writer.WriteStringValue((string)value ?? "");
			}
			else if (type == typeof(bool))
			{
				writer.WriteBooleanValue((bool)value);
			}
			else if (type == typeof(float))
			{
				writer.WriteNumberValue((float)value);
			}
			else if (type == typeof(double))
			{
				writer.WriteNumberValue((double)value);
			}
			else if (type.IsEnum || type.IsPrimitive)
			{
				writer.WriteNumberValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
			}
			else if (typeof(Object).IsAssignableFrom(type))
			{
				Object o = (Object)value;
				int id = 0;
				if (o != null)
				{
					id = o.instanceID;
					written[id] = new WeakReference<Object>(o);
				}
				writer.WriteStartObject();
				writer.WriteNumber("instanceID", id);
				writer.WriteEndObject();
			}
			else
			{
				WriteObject(writer, type, value, depth + 1);
			}
		}

		static void ReadFields(JsonElement json, object obj)
		{
			foreach (FieldInfo f in Fields(obj.GetType()))
			{
				JsonElement item;
				if (!json.TryGetProperty(f.Name, out item)) continue;
				object value;
				if (TryRead(item, f.FieldType, f.GetValue(obj), out value)) f.SetValue(obj, value);
			}
		}

		// A value of the wrong JSON kind is skipped and leaves the field as it was.
		static bool TryRead(JsonElement json, Type type, object current, out object value)
		{
			value = current;
			Type element = ElementType(type);
			if (element != null)
			{
				if (json.ValueKind != JsonValueKind.Array) return false;
				IList list;
				if (type.IsArray) list = Array.CreateInstance(element, json.GetArrayLength());
				else list = (IList)Activator.CreateInstance(type);
				int i = 0;
				foreach (JsonElement e in json.EnumerateArray())
				{
					object v;
					if (!TryRead(e, element, null, out v)) v = element.IsValueType ? Activator.CreateInstance(element) : null;
					if (IsSerializableClass(element) && v == null) v = Create(element);
					if (type.IsArray) list[i] = v;
					else list.Add(v);
					i++;
				}
				value = list;
				return true;
			}
			if (type == typeof(string))
			{
				if (json.ValueKind != JsonValueKind.String) return false;
				value = json.GetString();
				return true;
			}
			if (type == typeof(bool))
			{
				if (json.ValueKind == JsonValueKind.True) value = true;
				else if (json.ValueKind == JsonValueKind.False) value = false;
				else return false;
				return true;
			}
			if (type.IsEnum || type.IsPrimitive)
			{
				if (json.ValueKind != JsonValueKind.Number) return false;
				double d = json.GetDouble();
				if (type == typeof(float)) value = (float)d;
				else if (type == typeof(double)) value = d;
				else if (type.IsEnum) value = Enum.ToObject(type, (long)d);
				else value = Convert.ChangeType((long)d, type, CultureInfo.InvariantCulture);
				return true;
			}
			if (typeof(Object).IsAssignableFrom(type))
			{
				JsonElement id;
				WeakReference<Object> reference;
				Object o = null;
				if (json.ValueKind == JsonValueKind.Object && json.TryGetProperty("instanceID", out id) && id.ValueKind == JsonValueKind.Number
					&& written.TryGetValue(id.GetInt32(), out reference)) reference.TryGetTarget(out o);
				// A destroyed object reads as null.
				value = o == null ? null : o;
				return true;
			}
			if (json.ValueKind != JsonValueKind.Object) return false;
			object target = current ?? Create(type);
			ReadFields(json, target);
			value = target;
			return true;
		}
	}
}
