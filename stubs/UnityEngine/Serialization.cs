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

		// Host hook: reads the file at `path` again.
		public static void Reload()
		{
			values = new Dictionary<string, string>();
			loadedFrom = path;
			if (!File.Exists(path)) return;
			string text = File.ReadAllText(path);
			if (text.Trim().Length == 0) return;
			Dictionary<string, string> read = JsonSerializer.Deserialize<Dictionary<string, string>>(text);
			if (read != null) values = read;
		}

		public static void Save()
		{
			Dictionary<string, string> store = Store;
			string dir = Path.GetDirectoryName(Path.GetFullPath(path));
			if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
			string tmp = path + ".tmp";
			File.WriteAllText(tmp, JsonSerializer.Serialize(store));
			File.Move(tmp, path, true);
		}

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue)
		{
			string value;
			if (Store.TryGetValue(key, out value)) return value;
			return defaultValue;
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

		public static string ToJson(object obj)
		{
			return ToJson(obj, false);
		}

		public static string ToJson(object obj, bool prettyPrint)
		{
			if (obj == null) return "";
			JsonWriterOptions options = new JsonWriterOptions();
			options.Indented = prettyPrint;
			options.IndentSize = 4;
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
			return (T)FromJson(json, typeof(T));
		}

		public static object FromJson(string json, Type type)
		{
			if (string.IsNullOrEmpty(json)) return null;
			object obj = Create(type);
			Overwrite(json, obj);
			return obj;
		}

		static void Overwrite(string json, object obj)
		{
			JsonDocument doc;
			try
			{
				doc = JsonDocument.Parse(json);
			}
			catch (JsonException e)
			{
				throw new ArgumentException("JSON parse error: " + e.Message);
			}
			using (doc)
			{
				if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must represent an object type.");
				ReadFields(doc.RootElement, obj);
			}
		}

		// Uses the parameterless constructor when the type has one, else a blank instance.
		static object Create(Type type)
		{
			if (type.IsValueType) return Activator.CreateInstance(type);
			ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (ctor != null) return ctor.Invoke(null);
			return RuntimeHelpers.GetUninitializedObject(type);
		}

		static List<FieldInfo> Fields(Type type)
		{
			List<Type> chain = new List<Type>();
			for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
			{
				if (t.Assembly == typeof(Vector3).Assembly && typeof(Object).IsAssignableFrom(t)) break;
				chain.Insert(0, t);
			}
			List<FieldInfo> fields = new List<FieldInfo>();
			foreach (Type t in chain)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
					if (!IsSupported(f.FieldType)) continue;
					fields.Add(f);
				}
			}
			return fields;
		}

		static bool IsListType(Type t)
		{
			return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
		}

		static Type ElementType(Type t)
		{
			if (t.IsArray) return t.GetElementType();
			if (IsListType(t)) return t.GetGenericArguments()[0];
			return null;
		}

		static bool IsPrimitive(Type t)
		{
			return t.IsPrimitive || t == typeof(string) || t.IsEnum;
		}

		static bool IsSerializableClass(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t.IsInterface || t.IsAbstract || t.IsPointer) return false;
			if (t.IsGenericTypeDefinition || t.IsArray || typeof(Delegate).IsAssignableFrom(t)) return false;
			if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
			return t.IsDefined(typeof(SerializableAttribute), false);
		}

		static bool IsSupported(Type t)
		{
			if (t.IsArray && t.GetArrayRank() != 1) return false;
			Type element = ElementType(t);
			if (element != null) return ElementType(element) == null && IsSupportedSingle(element);
			return IsSupportedSingle(t);
		}

		static bool IsSupportedSingle(Type t)
		{
			if (t == typeof(IntPtr) || t == typeof(UIntPtr)) return false;
			return IsPrimitive(t) || typeof(Object).IsAssignableFrom(t) || IsSerializableClass(t);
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
			else if (type == typeof(float) || type == typeof(double))
			{
				double d = Convert.ToDouble(value, CultureInfo.InvariantCulture);
				if (double.IsNaN(d) || double.IsInfinity(d)) writer.WriteStringValue(d.ToString(CultureInfo.InvariantCulture));
				else if (type == typeof(float)) writer.WriteNumberValue((float)value);
				else writer.WriteNumberValue(d);
			}
			else if (type.IsEnum || type.IsPrimitive)
			{
				if (type == typeof(ulong)) writer.WriteNumberValue((ulong)value);
				else if (type == typeof(char)) writer.WriteNumberValue((long)(char)value);
				else writer.WriteNumberValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
			}
			else if (typeof(Object).IsAssignableFrom(type))
			{
				writer.WriteStartObject();
				writer.WriteNumber("instanceID", 0);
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
				object current = f.GetValue(obj);
				object value;
				if (TryRead(item, f.FieldType, current, out value)) f.SetValue(obj, value);
			}
		}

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
				double d;
				if (json.ValueKind == JsonValueKind.Number) d = json.GetDouble();
				else if (json.ValueKind != JsonValueKind.String || !double.TryParse(json.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return false;
				if (type == typeof(float)) value = (float)d;
				else if (type == typeof(double)) value = d;
				else
				{
					long l;
					if (json.ValueKind != JsonValueKind.Number || !json.TryGetInt64(out l)) l = (long)d;
					if (type.IsEnum) value = Enum.ToObject(type, l);
					else if (type == typeof(char)) value = (char)l;
					else if (type == typeof(ulong) && json.ValueKind == JsonValueKind.Number && json.TryGetUInt64(out ulong u)) value = u;
					else value = Convert.ChangeType(l, type, CultureInfo.InvariantCulture);
				}
				return true;
			}
			if (typeof(Object).IsAssignableFrom(type))
			{
				value = null;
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
