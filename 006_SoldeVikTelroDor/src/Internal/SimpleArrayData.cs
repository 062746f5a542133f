/*
 * Holds a named list of values and converts it to and from an XElement whose child elements each
 * carry one value. Values read from XML are stored as the child elements' text, while ToXml
 * accepts any objects and turns each into text before writing it.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal sealed class SimpleArrayData
{
    private const string NameAttributeName = "name";

    private const string ValueElementName = "value";

    internal const string SimpleArrayDataElementName = "SimpleArrayData";

    private string name;

    private System.Collections.Generic.List<System.Object> values;

    public string Name
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
        }
    }

    public System.Collections.Generic.List<System.Object> Values
    {
        get
        {
            return values;
        }
        set
        {
            values = value;
        }
    }

    /// <summary>
    /// Throws via nye on null. A missing name attribute leaves Name unchanged, but Values is always
    /// replaced with a new list, one string per matching child in document order, with no filtering
    /// of empty text.
    /// </summary>
    protected internal void LoadFromXml(System.Xml.Linq.XElement element)
    {
        if (element == null)
        {
            throw ExceptionFactory.nye(StringDecoder.Decode("", 62491));
        }
        System.Xml.Linq.XAttribute nameAttribute = element.Attribute(StringDecoder.Decode("", 57355));
        if (nameAttribute != null)
        {
            Name = nameAttribute.Value;
        }
        System.Collections.Generic.List<System.Xml.Linq.XElement> valueElements = System.Linq.Enumerable.ToList(element.Elements(StringDecoder.Decode("", 63516)));
        Values = new System.Collections.Generic.List<System.Object>(valueElements.Count);
        foreach (System.Xml.Linq.XElement valueElement in valueElements)
        {
            Values.Add(valueElement.Value);
        }
    }

    protected internal System.Xml.Linq.XElement ToXml()
    {
        System.Xml.Linq.XElement element = new System.Xml.Linq.XElement(StringDecoder.Decode("", 61943));
        element.Add(new System.Xml.Linq.XAttribute(StringDecoder.Decode("", 62927), Name));
        // An IFormattable value, for example a double 2.5, is formatted with pfb() as the
        // provider; anything else, including the strings LoadFromXml stores, goes through nhj.
        foreach (System.Object value in Values)
        {
            System.IFormattable formattable = value as System.IFormattable;
            System.String text = formattable != null ? formattable.ToString(null, SingletonHolder241.pfb()) : StringBuilderToString.nhj(value);
            element.Add(new System.Xml.Linq.XElement(StringDecoder.Decode("", 63235), text));
        }
        return element;
    }
}
