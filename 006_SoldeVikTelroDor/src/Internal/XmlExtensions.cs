using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class XmlExtensions
    {
        extension(XObject)
        {
            public static bool HasElement(XElement element, string name) => element != null && element.Name.LocalName == name;

            public static string GetSafeElementValue(XElement element, string name) => GetElementValue(element, name) ?? string.Empty;
        }

        public static XElement ElementByName(this XElement element, string name) => element?.Elements().FirstOrDefault(e => e.Name.LocalName == name);

        public static IEnumerable<XElement> ChildElementsByName(this XElement element, IEnumerable<string> names) => element.Elements().Where(e => names.Contains(e.Name.LocalName));

        public static string GetElementValue(this XElement element, string name) => ElementByName(element, name)?.Value;

        public static string GetString(this XElement element, string name) => GetElementValue(element, name) ?? string.Empty;

        public static bool? GetNullableBoolean(this XElement element, string name)
        {
            var child = ElementByName(element, name);
            return child == null ? null : (bool?)child;
        }

        public static string GetValue(this XAttribute attribute) => attribute.Value;

        public static void AddElementIfNotNull(this XElement element, XElement child)
        {
            if (child != null)
                element.Add(child);
        }

        public static float? XmlReadNullableFloat(this XElement element, string name)
        {
            var child = ElementByName(element, name);
            return child == null ? null : (float?)child;
        }

        public static bool? XmlReadNullableBool(this XElement element, string name) => GetNullableBoolean(element, name);

        public static T XmlReadChild<T>(this XElement element, string name) where T : KmlObject, new() => KmlReader.ReadElement<T>(element, name);

        public static T FirstChildElement<T>(this XElement element, string name = null) where T : KmlObject, new() => KmlReader.ReadElement<T>(element, name ?? new T().TagName);

        public static string ParseKmlElementForDouble(this XElement element, string name) => GetElementValue(element, name);

        public static double? ParseKmlElementForOptionalDouble(this XElement element, string name)
        {
            var child = ElementByName(element, name);
            return child == null ? null : (double?)child;
        }

        public static int? ParseKmlElementForOptionalInt(this XElement element, string name) => GetNullableIntValue(element, name);

        public static int? GetNullableIntValue(this XElement element, string name)
        {
            var child = ElementByName(element, name);
            return child == null ? null : (int?)child;
        }

        public static string GetElementStringValue(this XElement element, string name) => GetElementValue(element, name);

        public static bool? GetElementBooleanValue(this XElement element, string name) => GetNullableBoolean(element, name);

        public static IEnumerable<XElement> GetElements(this XElement element, IEnumerable<string> names) => ChildElementsByName(element, names);

        public static XElement GetFirstElement(this XElement element, IEnumerable<string> names) => ChildElementsByName(element, names).FirstOrDefault();
    }
}
