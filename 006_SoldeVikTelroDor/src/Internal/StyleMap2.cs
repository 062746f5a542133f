/*
 * A StyleSelector that also holds a list of StyleMap children, reading and writing them after the
 * base class has handled its own part of the element.
 */
namespace SoldeVik.TelroDor.Internal;

internal sealed class StyleMap2 : StyleSelector
{
    internal const string StyleMapElementName = "StyleMap";

    /// <summary>
    /// Starts empty, and ReadXml appends instead of replacing, so reading two elements into one
    /// instance accumulates both sets of styles.
    /// </summary>
    private System.Collections.Generic.List<StyleMap> styles = new System.Collections.Generic.List<StyleMap>();

    public StyleMap2()
    {
    }

    internal StyleMap2(string id) : base(id)
    {
    }

    public System.Collections.Generic.List<StyleMap> Styles
    {
        get
        {
            return styles;
        }
        set
        {
            styles = value;
        }
    }

    protected override string ElementName
    {
        get
        {
            return StringDecoder.Decode("", 60998);
        }
    }

    protected internal override void ReadXml(System.Xml.Linq.XElement element)
    {
        if (element == null)
        {
            throw ExceptionFactory.nye(StringDecoder.Decode("", 60550));
        }
        // Base data is read first; each matching child then becomes a new StyleMap added in
        // document order.
        base.ReadXml(element);
        foreach (System.Xml.Linq.XElement styleElement in element.Elements(StringDecoder.Decode("", 60301)))
        {
            StyleMap style = new StyleMap();
            style.ReadXml(styleElement);
            Styles.Add(style);
        }
    }

    protected internal override System.Xml.Linq.XElement WriteXml()
    {
        // Styles are appended, in list order, after whatever base.WriteXml already put in the
        // element.
        System.Xml.Linq.XElement element = base.WriteXml();
        foreach (StyleMap style in Styles)
        {
            element.Add(style.WriteXml());
        }
        return element;
    }
}
