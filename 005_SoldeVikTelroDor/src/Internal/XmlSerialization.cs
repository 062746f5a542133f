/*
 * Turns an XML string into a new instance of a type that reads itself through IXmlSerializable,
 * giving it a text reader that keeps all whitespace.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace SoldeVik.TelroDor.Internal
{
    internal static class XmlSerialization
    {
        /// <summary>
        /// Deserialize an XML string into an object
        /// </summary>
        public static T? FromXml<T>(string xml) where T : class, IXmlSerializable, new()
        {
            T? t = default;
            if (string.IsNullOrEmpty(xml)) return default(T);

            using (StringReader reader = new StringReader(xml))
            using (XmlTextReader textReader = new XmlTextReader(reader))
            {
                textReader.WhitespaceHandling = WhitespaceHandling.All;
                // With no resolver, the reader does not fetch external entities or DTDs that the
                // XML refers to.
                textReader.XmlResolver = null;

                t = new T();
                t.ReadXml(textReader);
            }

            return t;
        }
    }
}
