/*
 * Reads typed values out of XML elements for the GPX model. Name tests compare local names only,
 * so a namespace never blocks a match, and the lookup helpers turn a name or a list of names into
 * predicates over an element's attributes or direct children. The typed getters look up a child by
 * elementName, map a null element, a missing child or empty text to null, false or an empty
 * string, and otherwise convert the text with the invariant culture. GetValue builds an
 * IXmlSerializable2 object and lets it parse the child itself, as ExtentBounds.FromXml does.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    // Another version of XmlExtensions2 with the GPX model's helpers: the element and attribute lookups that XmlExtensions2 also declares
    // are plain static methods here, so that calls in extension form reach XmlExtensions2's.
    internal static class XmlExtensions
    {
        /// <summary>
        /// Only the local name is compared, so gpx:bounds and a bare bounds both match "bounds";
        /// the element's text is never looked at.
        /// </summary>
        public static bool HasElementValue(this XElement element, string name)
        {
            return element.Name.LocalName == name;
        }

        public static bool HasAttributeValue(this XAttribute element, string name)
        {
            return element.Name.LocalName == name;
        }

        /// <summary>
        /// FirstOrDefault gives null when no attribute satisfies action, so callers must check
        /// before reading Value.
        /// </summary>
        public static XAttribute FirstAttribute(XElement element, Func<XAttribute, bool> action)
        {
            return element.Attributes().FirstOrDefault(action);
        }

        /// <summary>
        /// Elements() yields direct children only, so deeper descendants are never matched.
        /// </summary>
        public static XElement FirstElement(XElement element, Func<XElement, bool> action)
        {
            return element.Elements().FirstOrDefault(action);
        }

        public static XAttribute FirstAttributeNamed(this XElement element, string attributeName)
        {
            return element.FirstAttribute(x => x.HasAttributeValue(attributeName));
        }

        public static XElement FirstElement(XElement element, string elementName)
        {
            return element.FirstElement(x => x.HasElementValue(elementName));
        }

        /// <summary>
        /// An attribute qualifies when its local name is in names; List.Contains compares exactly
        /// and case-sensitively, and the order of names gives no priority.
        /// </summary>
        public static XAttribute FirstAttributeInList(this XElement element, List<string> names)
        {
            return element.FirstAttribute(x => names.Contains(x.Name.LocalName));
        }

        public static XElement FirstElement(XElement element, List<string> names)
        {
            return element.FirstElement(x => names.Contains(x.Name.LocalName));
        }

        /// <summary>
        /// Where is deferred, so the filter runs again each time the result is enumerated.
        /// </summary>
        public static IEnumerable<XAttribute> AllAttributes(XElement element, Func<XAttribute, bool> action)
        {
            return element.Attributes().Where(action);
        }

        public static IEnumerable<XElement> AllElements(XElement element, Func<XElement, bool> action)
        {
            return element.Elements().Where(action);
        }

        /// <summary>
        /// More than one attribute can come back when attributes from different namespaces share
        /// the local name.
        /// </summary>
        public static IEnumerable<XAttribute> AllAttributes(XElement element, string attributeName)
        {
            return element.Attributes().Where(x => x.HasAttributeValue(attributeName));
        }

        public static IEnumerable<XElement> AllElements(XElement element, string elementName)
        {
            return element.AllElements(x => x.HasElementValue(elementName));
        }

        public static IEnumerable<XAttribute> AllAttributes(XElement element, List<string> names)
        {
            return element.AllAttributes(x => names.Contains(x.Name.LocalName));
        }

        public static IEnumerable<XElement> AllElements(XElement element, List<string> names)
        {
            return element.AllElements(x => names.Contains(x.Name.LocalName));
        }

        /// <summary>
        /// Boolean parsing accepts true or false in any letter case, so "True" gives true, but "1"
        /// throws FormatException.
        /// </summary>
        public static bool ElementValueMatches(this XElement element, string elementName)
        {
            var value = element?.FirstElement(elementName)?.Value;
            if (string.IsNullOrEmpty(value))
                return false;
            return Convert.ToBoolean(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// "12" gives 12 and empty text gives null; "1.5" throws FormatException and text beyond
        /// the int range throws OverflowException.
        /// </summary>
        public static int? GetNullableInt(this XElement element, string elementName)
        {
            var value = element?.FirstElement(elementName)?.Value;
            if (string.IsNullOrEmpty(value))
                return null;
            return Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        public static float? GetNullableFloat(this XElement element, string elementName)
        {
            var value = element?.FirstElement(elementName)?.Value;
            if (string.IsNullOrEmpty(value))
                return null;
            return Convert.ToSingle(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The invariant culture makes "3.25" read as 3.25 whatever the machine's regional
        /// settings.
        /// </summary>
        public static double? GetNullableDouble(this XElement element, string elementName)
        {
            var value = element?.FirstElement(elementName)?.Value;
            if (string.IsNullOrEmpty(value))
                return null;
            return Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Never returns null, so an absent child and an empty child both come back as an empty
        /// string.
        /// </summary>
        public static string GetStringValue(this XElement element, string elementName)
        {
            var attribute = element?.FirstElement(elementName)?.Value;
            if (attribute == null)
                attribute = string.Empty;
            return attribute;
        }

        /// <summary>
        /// Tries the explicit XElement-to-DateTime? conversion first; if the text is not in a form
        /// it accepts, it retries the text as a long Windows file time count, and returns null when
        /// that fails too.
        /// </summary>
        public static DateTime? GetNullableDateTime(this XElement element, string elementName)
        {
            var child = element.FirstElement(elementName);
            if (child == null)
                return null;

            try
            {
                return (DateTime?)child;
            }
            catch (Exception)
            {
                try
                {
                    return DateTime.FromFileTimeUtc((long)child);
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// A missing child becomes an empty string, which maps to a key only if the dictionary
        /// holds an empty string as a value.
        /// </summary>
        public static T GetDictionaryValue<T>(this XElement element, string elementName, Dictionary<T, string> dictionary, T defaultValue)
        {
            return LookupKeyByValue(element.GetStringValue(elementName), dictionary, defaultValue);
        }

        /// <summary>
        /// Reverse lookup that scans all values twice, matching with case-sensitive string
        /// equality. If several keys share the value, which one First returns depends on Dictionary
        /// enumeration order, which is not defined.
        /// </summary>
        public static T LookupKeyByValue<T>(this string attributeValue, Dictionary<T, string> dictionary, T defaultValue)
        {
            if (!dictionary.ContainsValue(attributeValue))
                return defaultValue;
            var attribute = dictionary.First(x => attributeValue == x.Value).Key;
            return attribute;
        }

        /// <summary>
        /// Returns default, null for class types, when the element or the child is missing.
        /// GetValue&lt;ExtentBounds&gt;(e, "bounds") hands the child to ExtentBounds.FromXml, which
        /// checks the bounds name again before parsing.
        /// </summary>
        public static T GetValue<T>(this XElement element, string elementName)
          where T : IXmlSerializable2, new()
        {
            var child = element?.FirstElement(elementName);
            if (child == null)
                return default;
            var obj = new T();
            obj.FromXml(child);
            return obj;
        }
    }
}
