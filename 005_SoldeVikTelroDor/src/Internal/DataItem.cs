/*
 * Holds one named KML Data entry and maps it to and from an XML element in the KML namespace.
 * ReadXml copies the name attribute and the displayName and value child elements into properties.
 * Any property whose node is missing keeps its current value. ToXml builds a new Data element
 * carrying the name attribute, followed by value and displayName children.
 */
using System;
using System.Xml.Linq;
using static SoldeVik.TelroDor.Internal.KmlXml;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Represents a single data type.
    /// </summary>
    internal sealed partial class DataItem
    {
        const string nameTag = "name";
        const string displayNameTag = "displayName";
        const string valueTag = "value";

        internal const string ElementTag = "Data";
        
        string _name;
        string _displayName;
        string _value;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        internal string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }

        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Reads only direct children of the element, so an element with neither the attribute nor
        /// the children leaves all three properties as they were.
        /// </summary>
        protected internal void ReadXml(XElement element)
        {
            if (element == null)
                throw new ArgumentNullException(nameof(element));

            XAttribute name = element.Attribute(nameTag);
            if (name != null)
            {
                Name = name.Value;
            }

            // display name is optional
            XElement displayName = element.Element(KmlNamespace + displayNameTag);
            if (displayName != null)
            {
                DisplayName = displayName.Value;
            }

            XElement value = element.Element(KmlNamespace + valueTag);
            if (value != null)
            {
                Value = value.Value;
            }
        }

        /// <summary>
        /// Always writes both child elements, even when DisplayName is null, so reading and then
        /// writing adds an empty displayName where none existed. The value element is always
        /// written before displayName, whatever the source order.
        /// </summary>
        protected internal XElement ToXml()
        {
            var data = new XElement(KmlNamespace + ElementTag);
            // The XAttribute constructor throws on a null value, so Name must be set before ToXml
            // is called.
            data.Add(new XAttribute(nameTag, Name));
            data.Add(new XElement(KmlNamespace + valueTag, Value));
            data.Add(new XElement(KmlNamespace + displayNameTag, DisplayName));

            return data;
        }
    }
}
