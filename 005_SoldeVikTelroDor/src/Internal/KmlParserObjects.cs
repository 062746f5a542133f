/*
 * Converts KML schema data, simple fields and style maps between LINQ to XML elements and
 * in-memory objects. Each class has a read method that fills its properties from an XElement and a
 * write method that builds a new XElement from those properties. SchemaData passes its SimpleData
 * and SimpleArrayData children to those classes' own read and write methods, and StyleMap hands
 * each pair element to KmlStyleMapPair after the base parse. Read methods throw GPException on a
 * null element, and the text values they read stay strings with no type conversion.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Resources = SoldeVik.TelroDor.Internal.KmlMessages;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Holds one schemaUrl reference plus the named scalar and array values read under it.
/// </summary>
internal sealed class SchemaData
{
    private const string SchemaUrlTag = "schemaUrl";
    internal const string ElementTag = "SchemaData";

    private string url;
    private List<SimpleData> simpleDataItems;
    private List<SimpleArrayData> simpleArrayItems;

    public SchemaData() { }
    public string Url { get => url; set => url = value; }
    public List<SimpleData> SimpleDataItems { get => simpleDataItems; set => simpleDataItems = value; }
    public List<SimpleArrayData> SimpleArrayItems { get => simpleArrayItems; set => simpleArrayItems = value; }

    protected internal void ReadXml(XElement element)
    {
        if (element is null)
            throw new GPException(Resources.FailedToParseKmlModel);

        // Get the reference to the schema
        var urlAttr = element.Attribute(SchemaUrlTag);
        // Url is set only when the attribute exists; otherwise it keeps its earlier value, which
        // is null on a fresh object.
        switch (urlAttr)
        {
            case not null:
                Url = urlAttr.Value;
                break;
        }

        // Local simple-data elements
        var simpleDataElements = element.Elements(SimpleData.ElementTag).ToList();
        // Both lists are replaced on each read, so reading again does not add to old items;
        // capacity is the element count even if some items are later dropped.
        SimpleDataItems = new List<SimpleData>(simpleDataElements.Count);

        foreach (var sdElem in simpleDataElements)
        {
            var sd = new SimpleData();
            sd.ReadXml(sdElem);
            // Entries without a usable name are discarded, e.g. three SimpleData elements with one
            // lacking a name attribute yield two items.
            if (!string.IsNullOrEmpty(sd.Name))
                SimpleDataItems.Add(sd);
        }

        // Local simple array-data elements
        var arrayDataElements = element.Elements(SimpleArrayData.ElementTag).ToList();
        SimpleArrayItems = new List<SimpleArrayData>(arrayDataElements.Count);

        foreach (var arrElem in arrayDataElements)
        {
            var sa = new SimpleArrayData();
            sa.ReadXml(arrElem);
            if (!string.IsNullOrEmpty(sa.Name))
                SimpleArrayItems.Add(sa);
        }
    }
    protected internal XElement ToXElement()
    {
        var elem = new XElement(SchemaData.ElementTag);

        // Url must be set before writing, because XAttribute rejects a null value.
        elem.Add(new XAttribute(SchemaUrlTag, Url));

        // A null list or a null entry is skipped, so a partly filled object can still be written.
        if (SimpleDataItems != null)
        {
            foreach (var sd in SimpleDataItems)
            {
                if (sd != null)
                    elem.Add(sd.ToXElement());
            }
        }

        if (SimpleArrayItems != null)
        {
            foreach (var sl in SimpleArrayItems)
            {
                if (sl != null)
                    elem.Add(sl.ToXElement());
            }
        }

        return elem;
    }
}

internal sealed class SimpleArrayData
{
    private const string NameTag = "name";
    private const string ValueTag = "value";
    internal const string ElementTag = "SimpleArrayData";

    private string name;
    private List<object> values;

    public SimpleArrayData() { }
    public string Name { get => name; set => name = value; }
    public List<object> Values { get => values; set => values = value; }

    protected internal void ReadXml(XElement element)
    {
        if (element is null)
            throw new GPException(Resources.FailedToParseKmlModel);

        // Get the required name
        var nameAttr = element.Attribute(NameTag);
        switch (nameAttr)
        {
            // A missing name leaves Name unset, which makes SchemaData.ReadXml drop this item.
            case null:
                break;
            default:
                Name = nameAttr.Value;
                break;
        }

        // Get the values
        var valueElements = element.Elements(ValueTag).ToList();
        // Each value element's text is stored as a string in document order.
        Values = new List<object>(valueElements.Count);

        foreach (var valueElem in valueElements)
            Values.Add(valueElem.Value);
    }

    protected internal XElement ToXElement()
    {
        var elem = new XElement(SimpleArrayData.ElementTag);
        elem.Add(new XAttribute(NameTag, Name));

        // Values must be non-null here, since the loop enumerates it directly.
        foreach (var v in Values)
            elem.Add(new XElement(ValueTag, (v as IFormattable)?.ToString(null, CultureInfo.InvariantCulture) ?? $"{v}"));

        return elem;
    }
}

internal sealed class SimpleData
{
    private const string NameTag = "name";
    internal const string ElementTag = "SimpleData";

    private string name;
    private object value;

    public SimpleData() { }
    public string Name
    {
        get => name;
        // Slashes become dots, e.g. "a/b" is stored as "a.b"; the value must not be null because
        // Replace is called on it.
        set => name = value.Replace('/', '.');
    }
    public object Value { get => value; set => this.value = value; }

    protected internal void ReadXml(XElement element)
    {
        if (element is null)
            throw new GPException(Resources.FailedToParseKmlModel);

        // Get the required name
        var nameAttr = element.Attribute(NameTag);
        switch (nameAttr)
        {
            case not null:
                Name = nameAttr.Value;
                break;
        }

        var val = element.Value;
        // Empty text is stored as null, which ToXElement writes back as an empty element.
        Value = string.IsNullOrEmpty(val) ? null : val;
    }
    protected internal XElement ToXElement()
    {
        object currentValue = Value;
        // The element text is set before the name attribute is added; Name must be non-null for
        // the XAttribute.
        var elem = new XElement(SimpleData.ElementTag, currentValue ?? string.Empty);
        elem.Add(new XAttribute(NameTag, Name));
        return elem;
    }
}

internal sealed class SimpleField
{
    private const string TypeTag = "type";
    private const string NameTag = "name";
    private const string DisplayNameTag = "displayName";
    /// <summary>
    /// Maps KML type names to CLR types; both "string" and "wstring" map to string.
    /// </summary>
    private static readonly Dictionary<string, Type> TypeMap;
    internal const string ElementTag = "SimpleField";
    internal const string GxElementTag = "SimpleArrayField";
    private string name;
    private string displayName;
    private Type type;
    private bool isSimpleArray;

    public SimpleField() { }
    public Type Type { get => type; set => type = value; }
    public string Name
    {
        get => name;
        set => name = value.ThrowIfNullOrEmpty(nameof(Name), Resources.NameCannotBeNullOrEmptyInKmlField);
    }
    public string DisplayName
    {
        get => displayName;
        set => displayName = value.ThrowIfNullOrEmpty(nameof(DisplayName), Resources.DisplayNameCannotBeNullOrEmptyInKmlField);
    }
    internal bool IsSimpleArray { get => isSimpleArray; set => isSimpleArray = value; }

    static SimpleField()
    {
        TypeMap = new Dictionary<string, Type>()
        {
            { "string", typeof(string) },
            { "wstring", typeof(string) },
            { "int", typeof(int) },
            { "uint", typeof(uint) },
            { "short", typeof(short) },
            { "ushort", typeof(ushort) },
            { "float", typeof(float) },
            { "double", typeof(double) },
            { "bool", typeof(bool) }
        };
    }

    protected internal void ReadXml(XElement element)
    {
        if (element is null)
            throw new GPException(Resources.FailedToParseKmlModel);

        // Array fields are recognised by local name only, so any namespace prefix is ignored.
        IsSimpleArray = element.Name.LocalName == GxElementTag;

        // Get the field type
        var typeName = string.Empty;
        var typeAttr = element.Attribute(TypeTag);
        if (typeAttr is not null)
        {
            typeName = typeAttr.Value ?? string.Empty;
            // An unknown type name leaves Type null, which stops reading below before the name is
            // looked at.
            Type = TypeMap.ContainsKey(typeName) ? TypeMap[typeName] : null;
        }

        // Type is checked first: with no valid type, Name and DisplayName are not read and keep
        // their earlier values.
        if (typeAttr is null || string.IsNullOrEmpty(typeName) || Type == null)
            return;

        // Get the required name
        var nameAttr = element.Attribute(NameTag);
        switch (nameAttr)
        {
            case not null:
                Name = nameAttr.Value ?? string.Empty;
                break;
            default:
                return;
        }

        if (string.IsNullOrEmpty(Name))
            return;

        // Get the display name
        var displayNameElem = element.Element(DisplayNameTag);
        // The display name comes from a child element, not an attribute, matching how ToXElement
        // writes it.
        switch (displayNameElem)
        {
            case not null:
                DisplayName = displayNameElem.Value ?? string.Empty;
                break;
        }
    }
    protected internal XElement ToXElement()
    {
        var elem = new XElement(SimpleField.ElementTag);

        // The reverse lookup takes the first entry whose type matches in enumeration order, so a
        // field read as "wstring" can be written back under another key for string; a null or
        // unmapped Type writes an empty type attribute.
        var typeValue = TypeMap.ContainsValue(Type) ? TypeMap.First(kvp => kvp.Value == Type).Key : string.Empty;

        elem.Add(new XAttribute(TypeTag, typeValue));
        elem.Add(new XAttribute(NameTag, Name));
        // DisplayName is written as child element text, matching where ReadXml reads it from.
        elem.Add(new XElement(DisplayNameTag, DisplayName));
        return elem;
    }
}

/// <summary>
/// A style selector whose content is a list of KmlStyleMapPair entries.
/// </summary>
internal sealed class StyleMap : StyleSelector
{
    internal const string ElementTag = "StyleMap";
    private List<KmlStyleMapPair> styles = new List<KmlStyleMapPair>(); // members of the mapping

    public StyleMap() { }
    internal StyleMap(string id) : base(id) { }

    public List<KmlStyleMapPair> Styles { get => styles; set => styles = value; }
    protected override string Tag => StyleMap.ElementTag;

    protected internal override void Parse(XElement element)
    {
        if (element is null)
            throw new GPException(Resources.FailedToParseKmlModel);

        // The base parse runs first, so the selector's shared data is read before the pairs.
        base.Parse(element);

        foreach (var pairElem in element.Elements(KmlStyleMapPair.ElementTag))
        {
            var pair = new KmlStyleMapPair();
            pair.Parse(pairElem);
            // Pairs are appended to the existing list rather than a new one, so parsing the same
            // object twice duplicates them.
            Styles.Add(pair);
        }
    }
    protected internal override XElement ToXml()
    {
        // The base builds the element, and pairs are appended to it in list order.
        var elem = base.ToXml();

        foreach (KmlStyleMapPair pair in Styles)
            elem.Add(pair.ToXml());

        return elem;
    }
}
