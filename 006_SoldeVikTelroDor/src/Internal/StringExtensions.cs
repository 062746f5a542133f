using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class StringExtensions
    {
        public static bool IsNullOrEmpty(this string value) => string.IsNullOrEmpty(value);

        public static bool HasText(this string value) => !string.IsNullOrWhiteSpace(value);

        public static XElement ToElement(this string name) => new XElement(name);

        public static XAttribute ToXmlAttribute(this string name, object value) => new XAttribute(name, value);
    }
}
