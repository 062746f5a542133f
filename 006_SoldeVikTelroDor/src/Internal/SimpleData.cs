/*
 * Holds one named value and converts it to and from an XElement whose text is the value and whose
 * attribute is the name.
 */
using System;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal sealed class SimpleData
{
    private const string NameAttributeName = "name";

    internal const string SimpleDataElementName = "SimpleData";

    private string name;

    private System.Object value;

    public string Name
    {
        get
        {
            return name;
        }
        set
        {
            // Every slash becomes a dot, so "a/b/c" is stored as "a.b.c"; names read from XML pass
            // through this too.
            name = value.Replace('/', '.');
        }
    }

    public System.Object Value
    {
        get
        {
            return this.value;
        }
        set
        {
            this.value = value;
        }
    }

    protected internal void LoadFromXml(System.Xml.Linq.XElement element)
    {
        if (element == null)
        {
            throw ExceptionFactory.nye(StringDecoder.Decode("", 60126));
        }
        System.Xml.Linq.XAttribute nameAttribute = element.Attribute(StringDecoder.Decode("", 59906));
        if (nameAttribute != null)
        {
            Name = nameAttribute.Value;
        }
        System.String text = element.Value;
        // Element.Value concatenates all descendant text; text for which nlx returns true becomes
        // a null Value instead.
        Value = !SpatialReferenceStringChecker.nlx(text) ? text : null;
    }

    protected internal System.Xml.Linq.XElement ToXml()
    {
        System.Object content = SingletonHolder4183.vzo(Value);
        // A null result from vzo is written as an empty element; the name attribute is added after
        // the content.
        System.Xml.Linq.XElement element = new System.Xml.Linq.XElement(StringDecoder.Decode("", 61241), content ?? System.String.Empty);
        element.Add(new System.Xml.Linq.XAttribute(StringDecoder.Decode("", 62670), Name));
        return element;
    }
}
