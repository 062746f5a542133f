// Stand-in for the GIS host's SDK: writes a cartographic definition's settable properties as JSON (camel-case names, a "type"
// field naming each definition's class, enums by name, geometries as geometry JSON, units by their factory code) or XML (an
// element per property, xsi:type naming each definition's class), and reads such JSON or XML back into the stand-in's classes;
// properties and types the stand-in doesn't hold are skipped.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Xml.Linq;
using ArcGIS.Core.Geometry;

namespace ArcGIS.Core.CIM {
	internal static class CimSerializer {
		private static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";
		private static readonly XNamespace Typens = "http://www.esri.com/schemas/ArcGIS/10.5";
		private static readonly Unit[] KnownUnits = { LinearUnit.Meters, LinearUnit.Feet, AngularUnit.Degrees };

		private static IEnumerable<PropertyInfo> Held(Type type) =>
			type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
				.Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && p.GetCustomAttribute<JsonIgnoreAttribute>() == null);

		private static string JsonName(string name) => JsonNamingPolicy.CamelCase.ConvertName(name);

		internal static string ToJson(CIMObject value, bool prettyPrint) =>
			Write(value).ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint });

		private static JsonNode Write(object value) {
			switch (value) {
				case null: return null;
				case Enum e: return JsonValue.Create(e.ToString());
				case Geometry.Geometry g: return JsonNode.Parse(GeometryEngine.Instance.ExportToJson(JsonExportFlags.JsonExportDefaults, g));
				case Unit u: return new JsonObject { ["uwkid"] = u.FactoryCode };
				case CIMObject o:
					var node = new JsonObject { ["type"] = o.GetType().Name };
					foreach (var p in Held(o.GetType())) {
						var v = p.GetValue(o);
						if (v != null) node[JsonName(p.Name)] = Write(v);
					}
					return node;
				case Array a: return new JsonArray(a.Cast<object>().Select(Write).ToArray());
				default: return JsonSerializer.SerializeToNode(value, value.GetType());
			}
		}

		internal static CIMObject FromJson(string json) => (CIMObject)Read(JsonNode.Parse(json), typeof(CIMObject));

		private static object Read(JsonNode node, Type type) {
			if (node == null) return null;
			if (type.IsEnum) {
				if (node.GetValueKind() == JsonValueKind.Number) return Enum.ToObject(type, node.GetValue<int>());
				return Enum.TryParse(type, node.GetValue<string>(), true, out var e) ? e : Activator.CreateInstance(type);
			}
			if (typeof(Geometry.Geometry).IsAssignableFrom(type)) return GeometryEngine.Instance.ImportFromJson(JsonImportFlags.JsonImportDefaults, node.ToJsonString());
			if (typeof(Unit).IsAssignableFrom(type)) {
				int code = (int?)node["uwkid"] ?? 0;
				return KnownUnits.FirstOrDefault(u => u.FactoryCode == code && type.IsInstanceOfType(u));
			}
			if (type.IsArray) {
				var element = type.GetElementType();
				var items = node.AsArray().Select(n => Read(n, element)).ToArray();
				var array = Array.CreateInstance(element, items.Length);
				for (int i = 0; i < items.Length; i++) array.SetValue(items[i], i);
				return array;
			}
			if (typeof(CIMObject).IsAssignableFrom(type)) {
				var named = node["type"]?.GetValue<string>() is string name ? typeof(CIMObject).Assembly.GetType("ArcGIS.Core.CIM." + name) : null;
				var made = named != null && type.IsAssignableFrom(named) ? named : type;
				if (made.IsAbstract) return null;
				var o = Activator.CreateInstance(made);
				var fields = node.AsObject().ToDictionary(f => f.Key, f => f.Value, StringComparer.OrdinalIgnoreCase);
				foreach (var p in Held(made))
					if (fields.TryGetValue(p.Name, out var v)) p.SetValue(o, Read(v, p.PropertyType));
				return o;
			}
			return node.Deserialize(type);
		}

		internal static string ToXml(CIMObject value) {
			var x = Element(value.GetType().Name, value);
			x.Add(new XAttribute(XNamespace.Xmlns + "xsi", Xsi), new XAttribute(XNamespace.Xmlns + "typens", Typens));
			return x.ToString(SaveOptions.DisableFormatting);
		}

		internal static CIMObject FromXml(string xml) => (CIMObject)Read(XElement.Parse(xml), typeof(CIMObject));

		private static object Read(XElement element, Type type) {
			if (element.Attribute(Xsi + "nil")?.Value == "true") return null;
			if (type.IsEnum) return Enum.TryParse(type, element.Value, true, out var e) ? e : Activator.CreateInstance(type);
			if (typeof(Geometry.Geometry).IsAssignableFrom(type)) return GeometryEngine.Instance.ImportFromJson(JsonImportFlags.JsonImportDefaults, element.Value);
			if (typeof(Unit).IsAssignableFrom(type))
				return int.TryParse(element.Value, out int code) ? KnownUnits.FirstOrDefault(u => u.FactoryCode == code && type.IsInstanceOfType(u)) : null;
			if (type.IsArray) {
				var elementType = type.GetElementType();
				var items = element.Elements().Select(x => Read(x, elementType)).ToArray();
				var array = Array.CreateInstance(elementType, items.Length);
				for (int i = 0; i < items.Length; i++) array.SetValue(items[i], i);
				return array;
			}
			if (typeof(CIMObject).IsAssignableFrom(type)) {
				string name = element.Attribute(Xsi + "type")?.Value ?? element.Name.LocalName;
				name = name.Substring(name.IndexOf(':') + 1);
				var named = typeof(CIMObject).Assembly.GetType("ArcGIS.Core.CIM." + name);
				var made = named != null && type.IsAssignableFrom(named) ? named : type;
				if (made.IsAbstract) return null;
				var o = Activator.CreateInstance(made);
				foreach (var p in Held(made)) {
					var child = element.Elements().FirstOrDefault(x => string.Equals(x.Name.LocalName, p.Name, StringComparison.OrdinalIgnoreCase));
					if (child != null) p.SetValue(o, Read(child, p.PropertyType));
				}
				return o;
			}
			return Convert.ChangeType(element.Value, type, System.Globalization.CultureInfo.InvariantCulture);
		}

		private static XElement Element(string name, object value) {
			switch (value) {
				case Enum e: return new XElement(name, e.ToString());
				case bool b: return new XElement(name, b ? "true" : "false");
				case Geometry.Geometry g: return new XElement(name, GeometryEngine.Instance.ExportToJson(JsonExportFlags.JsonExportDefaults, g));
				case Unit u: return new XElement(name, u.FactoryCode);
				case CIMObject o:
					var x = new XElement(name, new XAttribute(Xsi + "type", "typens:" + o.GetType().Name));
					foreach (var p in Held(o.GetType())) {
						var v = p.GetValue(o);
						if (v != null) x.Add(Element(p.Name, v));
					}
					return x;
				case Array a:
					return new XElement(name, a.Cast<object>().Where(i => i != null).Select(i => Element(i.GetType().Name, i)));
				default: return new XElement(name, Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
			}
		}
	}
}
