using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class XmlExtensions
    {
        #region Name Checks and Lookups

        /// <summary>
        /// Check whether the local name of the element equals the passed name
        /// </summary>
        public static bool ElementValueEquals(this XElement element, string name)
        {
            return string.Equals(element.Name.LocalName, name);
        }
        /// <summary>
        /// Check whether the local name of the attribute equals the passed name
        /// </summary>
        public static bool AttributeValueEquals(this XAttribute attrib, string name)
        {
            return string.Equals(attrib.Name.LocalName, name);
        }
        /// <summary>
        /// Get an XAttribute based on a lambda predicate
        /// </summary>
        public static XAttribute FirstAttributeWhere(this XElement element, Func<XAttribute, bool> predicate)
        {
            return element.Attributes().FirstOrDefault(predicate);
        }
        /// <summary>
        /// Get an XElement based on a lambda predicate
        /// </summary>
        public static XElement FirstElementWhere(this XElement element, Func<XElement, bool> predicate)
        {
            return element.Elements().FirstOrDefault(predicate);
        }
        /// <summary>
        /// Get an XAttribute based on its name
        /// </summary>
        public static XAttribute AttributeNamed(this XElement element, string attribName)
        {
            return element.FirstAttributeWhere(e => e.AttributeValueEquals(attribName));
        }
        /// <summary>
        /// Get an XElement based on its name
        /// </summary>
        public static XElement ElementNamed(this XElement element, string name)
        {
            return element.FirstElementWhere(e => e.ElementValueEquals(name));
        }
        /// <summary>
        /// Get an XAttribute based on list of names
        /// </summary>
        public static XAttribute AttributeNamedAnyOf(this XElement element, List<string> aliasAttribNames)
        {
            return element.FirstAttributeWhere(e => aliasAttribNames.Any(a => e.AttributeValueEquals(a)));
        }
        /// <summary>
        /// Get an XElement based on list of names
        /// </summary>
        public static XElement ElementNamedAnyOf(this XElement element, List<string> aliasElemNames)
        {
            return element.FirstElementWhere(e => aliasElemNames.Any(a => e.ElementValueEquals(a)));
        }
        /// <summary>
        /// Get all attributes matching the lambda predicate
        /// </summary>
        public static IEnumerable<XAttribute> AttributesWhere(this XElement element, Func<XAttribute, bool> predicate)
        {
            return element.Attributes().Where(predicate);
        }
        /// <summary>
        /// Get all child elements from given element based on a lambda predicate
        /// </summary>
        public static IEnumerable<XElement> ElementsWhere(this XElement element, Func<XElement, bool> predicate)
        {
            return element.Elements().Where(predicate);
        }
        /// <summary>
        /// Get all attributes matching the name
        /// </summary>
        public static IEnumerable<XAttribute> AttributesNamed(this XElement element, string attribName)
        {
            return element.Attributes().Where(e => e.AttributeValueEquals(attribName));
        }
        /// <summary>
        /// Get all child elements matching the name
        /// </summary>
        public static IEnumerable<XElement> ElementsNamed(this XElement element, string name)
        {
            return element.ElementsWhere(e => e.ElementValueEquals(name));
        }
        /// <summary>
        /// Get all attributes matching the list of alternate attribute names
        /// </summary>
        public static IEnumerable<XAttribute> AttributesNamedAnyOf(this XElement element, List<string> aliasAttribNames)
        {
            return element.AttributesWhere(e => aliasAttribNames.Any(a => e.AttributeValueEquals(a)));
        }
        /// <summary>
        /// Get all child elements matching the list of alternate element names
        /// </summary>
        public static IEnumerable<XElement> ElementsNamedAnyOf(this XElement element, List<string> aliasElemNames)
        {
            return element.ElementsWhere(e => aliasElemNames.Any(a => e.ElementValueEquals(a)));
        }

        #endregion Name Checks and Lookups

        #region Typed Values

        /// <summary>
        /// Get a bool value of the named child element
        /// </summary>
        public static bool IsTrueValue(this XElement element, string name)
        {
            var elem = (element != null ? element.ElementNamed(name) : null);
            string retVal = elem != null ? elem.Value : null;
            if (string.IsNullOrWhiteSpace(retVal))
                return false;
            else
                return Convert.ToBoolean(retVal, CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Get an Nullable(int) value of the named child element
        /// </summary>
        public static int? IntValueOrNull(this XElement element, string name)
        {
            var elem = (element != null ? element.ElementNamed(name) : null);
            string retVal = elem != null ? elem.Value : null;
            if (string.IsNullOrWhiteSpace(retVal))
                return null;
            else
                return Convert.ToInt32(retVal, CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Get an Nullable(float) value of the named child element
        /// </summary>
        public static float? FloatValueOrNull(this XElement element, string name)
        {
            var elem = (element != null ? element.ElementNamed(name) : null);
            string retVal = elem != null ? elem.Value : null;
            return string.IsNullOrWhiteSpace(retVal) ? (float?)null : Convert.ToSingle(retVal, CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Get an Nullable(double) value of the named child element
        /// </summary>
        public static double? DoubleValueOrNull(this XElement element, string name)
        {
            var elem = (element != null ? element.ElementNamed(name) : null);
            string retVal = elem != null ? elem.Value : null;
            return string.IsNullOrWhiteSpace(retVal) ? (double?)null : Convert.ToDouble(retVal, CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Get a string value of the named child element
        /// </summary>
        public static string StringValueOrEmpty(this XElement element, string name)
        {
            var elem = (element != null ? element.ElementNamed(name) : null);
            return (elem != null ? elem.Value : null) ?? string.Empty;
        }
        /// <summary>
        /// Get an Nullable(DateTime) value of the named child element
        /// </summary>
        public static DateTime? DateTimeValueOrNull(this XElement element, string name)
        {
            var elem = element.ElementNamed(name);
            if (elem == null)
                return null;
            DateTime? retVal;
            try
            {
                retVal = (DateTime?)elem;
            }
            catch (Exception)
            {
                try
                {
                    retVal = DateTime.FromFileTimeUtc((long)elem);
                }
                catch
                {
                    return null;
                }
            }
            return retVal;
        }
        /// <summary>
        /// Get the value of the named child element mapped back through the passed map
        /// </summary>
        public static T MappedValueOrDefault<T>(this XElement element, string name, Dictionary<T, string> map, T defaultValue)
        {
            return ReverseLookup<T>(element.StringValueOrEmpty(name), map, defaultValue);
        }
        /// <summary>
        /// Get the key of the map whose value equals the passed value, or the default value
        /// </summary>
        public static T ReverseLookup<T>(this string elemValue, Dictionary<T, string> map, T defaultValue)
        {
            string strValue = elemValue;
            if (!map.ContainsValue(strValue))
                return defaultValue;
            return map.First(kv => string.Equals(strValue, kv.Value)).Key;
        }

        #endregion Typed Values

        #region Deserialization

        /// <summary>
        /// Create an object of the given type and load it from the named child element
        /// </summary>
        public static T DeserializeChild<T>(this XElement element, string name) where T : IGpxSerializable, new()
        {
            XElement elem = element != null ? element.ElementNamed(name) : null;
            if (elem == null)
                return default(T);

            T obj = new T();
            obj.FromXml(elem);

            return obj;
        }

        #endregion Deserialization
    }
}
