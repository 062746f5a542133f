/*
 * Holds a schema URL plus two lists of named entries and converts them to and from an XElement.
 * LoadFromXml reads the optional URL attribute, then builds fresh SimpleData and SimpleArrayData
 * lists by letting each matching child element load itself, keeping only entries whose Name does
 * not make nlx return true. ToXml reverses this, writing the URL attribute, then all SimpleData
 * children, then all SimpleArrayData children.
 */
namespace SoldeVik.TelroDor.Internal;

internal sealed class SchemaData
{
    private const string SchemaUrlAttributeName = "schemaUrl";

    internal const string SchemaDataElementName = "SchemaData";

    private string schemaUrl;

    private System.Collections.Generic.List<SimpleData> simpleDataItems;

    private System.Collections.Generic.List<SimpleArrayData> simpleArrayItems;

    public string SchemaUrl
    {
        get
        {
            return schemaUrl;
        }
        set
        {
            schemaUrl = value;
        }
    }

    public System.Collections.Generic.List<SimpleData> SimpleDataItems
    {
        get
        {
            return simpleDataItems;
        }
        set
        {
            simpleDataItems = value;
        }
    }

    public System.Collections.Generic.List<SimpleArrayData> SimpleArrayItems
    {
        get
        {
            return simpleArrayItems;
        }
        set
        {
            simpleArrayItems = value;
        }
    }

    /// <summary>
    /// Throws via ExceptionFactory.nye on a null element. Without the URL attribute SchemaUrl keeps
    /// its earlier value, while both lists are always replaced, so loading twice does not merge
    /// entries.
    /// </summary>
    protected internal void LoadFromXml(System.Xml.Linq.XElement element)
    {
        if (element == null)
        {
            throw ExceptionFactory.nye(StringDecoder.Decode("", 63731));
        }
        System.Xml.Linq.XAttribute schemaUrlAttribute = element.Attribute(StringDecoder.Decode("", 59342));
        if (schemaUrlAttribute != null)
        {
            SchemaUrl = schemaUrlAttribute.Value;
        }
        // Children are copied to a list first so its Count can size the new list; the capacity can
        // exceed the final count when entries are dropped.
        System.Collections.Generic.List<System.Xml.Linq.XElement> simpleDataElements = System.Linq.Enumerable.ToList(element.Elements(StringDecoder.Decode("", 59330)));
        SimpleDataItems = new System.Collections.Generic.List<SimpleData>(simpleDataElements.Count);
        foreach (System.Xml.Linq.XElement simpleDataElement in simpleDataElements)
        {
            SimpleData simpleData = new SimpleData();
            simpleData.LoadFromXml(simpleDataElement);
            // Each entry is fully loaded before it is filtered, so a child with a rejected name is
            // parsed and then discarded; kept entries stay in document order.
            if (!SpatialReferenceStringChecker.nlx(simpleData.Name))
            {
                SimpleDataItems.Add(simpleData);
            }
        }
        System.Collections.Generic.List<System.Xml.Linq.XElement> simpleArrayElements = System.Linq.Enumerable.ToList(element.Elements(StringDecoder.Decode("", 57716)));
        SimpleArrayItems = new System.Collections.Generic.List<SimpleArrayData>(simpleArrayElements.Count);
        foreach (System.Xml.Linq.XElement simpleArrayElement in simpleArrayElements)
        {
            SimpleArrayData simpleArrayData = new SimpleArrayData();
            simpleArrayData.LoadFromXml(simpleArrayElement);
            if (!SpatialReferenceStringChecker.nlx(simpleArrayData.Name))
            {
                SimpleArrayItems.Add(simpleArrayData);
            }
        }
    }

    /// <summary>
    /// Output groups all SimpleData children before all SimpleArrayData children, so interleaved
    /// input children come back reordered; null lists and null entries are skipped rather than
    /// written.
    /// </summary>
    protected internal System.Xml.Linq.XElement ToXml()
    {
        System.Xml.Linq.XElement element = new System.Xml.Linq.XElement(StringDecoder.Decode("", 57756));
        element.Add(new System.Xml.Linq.XAttribute(StringDecoder.Decode("", 60973), SchemaUrl));
        if (SimpleDataItems != null)
        {
            foreach (SimpleData simpleData in SimpleDataItems)
            {
                if (simpleData != null)
                {
                    element.Add(simpleData.ToXml());
                }
            }
        }
        if (SimpleArrayItems != null)
        {
            foreach (SimpleArrayData simpleArrayData in SimpleArrayItems)
            {
                if (simpleArrayData != null)
                {
                    element.Add(simpleArrayData.ToXml());
                }
            }
        }
        return element;
    }
}
