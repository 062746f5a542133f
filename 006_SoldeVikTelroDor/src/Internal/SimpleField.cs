/*
 * Describes one typed field, with a name, display name, CLR type and array flag, and converts it
 * to and from an XElement. A static table maps type names found in XML to CLR types; LoadFromXml
 * looks the type attribute up there and ToXml searches it in reverse. Loading stops at the first
 * missing or rejected piece, leaving a partly filled field in place rather than reporting it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal sealed class SimpleField
{
    private const string TypeAttributeName = "type";

    private const string NameAttributeName = "name";

    private const string DisplayNameElementName = "displayName";

    /// <summary>
    /// Built once in the static constructor and only read afterward; two keys map to System.String,
    /// so the mapping is not one-to-one.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, System.Type> FieldTypes;

    internal const string SimpleFieldElementName = "SimpleField";

    internal const string SimpleArrayFieldElementName = "SimpleArrayField";

    private string name;

    private string displayName;

    private System.Type fieldType;

    private bool isArray;

    public System.Type FieldType
    {
        get
        {
            return fieldType;
        }
        set
        {
            fieldType = value;
        }
    }

    public string Name
    {
        get
        {
            return name;
        }
        set
        {
            name = StringReplacer.nmb(value, StringDecoder.Decode("", 61281), StringDecoder.Decode("", 58773));
        }
    }

    public string DisplayName
    {
        get
        {
            return displayName;
        }
        set
        {
            displayName = StringReplacer.nmb(value, StringDecoder.Decode("", 61717), StringDecoder.Decode("", 61140));
        }
    }

    internal bool IsArray
    {
        get
        {
            return isArray;
        }
        set
        {
            isArray = value;
        }
    }

    /// <summary>
    /// Throws via nye on null. Steps run in the order type, name, display name, and each early
    /// return leaves the later properties with their previous values.
    /// </summary>
    protected internal void LoadFromXml(System.Xml.Linq.XElement element)
    {
        if (element == null)
        {
            throw ExceptionFactory.nye(StringDecoder.Decode("", 62331));
        }
        // IsArray is set before any check, so it holds even when the type attribute is missing.
        IsArray = SingletonHolder0383.HasName(element, StringDecoder.Decode("", 58290));
        System.String typeName = System.String.Empty;
        System.Xml.Linq.XAttribute typeAttribute = element.Attribute(StringDecoder.Decode("", 62304));
        if (typeAttribute == null)
        {
            return;
        }
        typeName = typeAttribute.Value ?? System.String.Empty;
        // An unknown type name sets FieldType to null, which the next check turns into an early
        // return before Name is read.
        FieldType = FieldTypes.ContainsKey(typeName) ? FieldTypes[typeName] : null;
        if (SpatialReferenceStringChecker.nlx(typeName) || FieldType == null)
        {
            return;
        }
        System.Xml.Linq.XAttribute nameAttribute = element.Attribute(StringDecoder.Decode("", 60219));
        if (nameAttribute == null)
        {
            return;
        }
        Name = nameAttribute.Value ?? System.String.Empty;
        if (SpatialReferenceStringChecker.nlx(Name))
        {
            return;
        }
        System.Xml.Linq.XElement displayNameElement = element.Element(StringDecoder.Decode("", 59007));
        if (displayNameElement != null)
        {
            DisplayName = (string)displayNameElement ?? System.String.Empty;
        }
    }

    protected internal System.Xml.Linq.XElement ToXml()
    {
        System.Xml.Linq.XElement element = new System.Xml.Linq.XElement(StringDecoder.Decode("", 58097));
        System.String typeName;
        // ContainsValue(null) is false here because no table entry holds a null type, so a null or
        // unmapped FieldType writes an empty type attribute.
        if (!FieldTypes.ContainsValue(FieldType))
        {
            typeName = System.String.Empty;
        }
        else
        {
            // Dictionary enumeration order decides the key; for System.String both string keys
            // match and the first one enumerated is written, so a field read with one of them may
            // be written back with the other.
            System.Collections.Generic.KeyValuePair<string, System.Type> entry = System.Linq.Enumerable.First(FieldTypes, MatchesFieldType);
            typeName = entry.Key;
        }
        element.Add(new System.Xml.Linq.XAttribute(StringDecoder.Decode("", 60312), typeName));
        element.Add(new System.Xml.Linq.XAttribute(StringDecoder.Decode("", 59330), Name));
        // The display-name child is written on every call, even when DisplayName was never loaded.
        element.Add(new System.Xml.Linq.XElement(StringDecoder.Decode("", 58619), DisplayName));
        return element;
    }

    static SimpleField()
    {
        System.Collections.Generic.Dictionary<string, System.Type> types = new System.Collections.Generic.Dictionary<string, System.Type>();
        types.Add(StringDecoder.Decode("", 61648), typeof(System.String));
        types.Add(StringDecoder.Decode("", 61794), typeof(System.String));
        types.Add(StringDecoder.Decode("", 62683), typeof(System.Int32));
        types.Add(StringDecoder.Decode("", 58622), typeof(System.UInt32));
        types.Add(StringDecoder.Decode("", 58782), typeof(System.Int16));
        types.Add(StringDecoder.Decode("", 61194), typeof(System.UInt16));
        types.Add(StringDecoder.Decode("", 63021), typeof(System.Single));
        types.Add(StringDecoder.Decode("", 58670), typeof(System.Double));
        types.Add(StringDecoder.Decode("", 61977), typeof(System.Boolean));
        FieldTypes = types;
    }

    private bool MatchesFieldType(System.Collections.Generic.KeyValuePair<System.String, System.Type> entry)
    {
        return entry.Value == FieldType;
    }
}
