namespace SoldeVik.TelroDor.Internal;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;

internal sealed class KmlLineStyle : ColorStyle, IEquatable<KmlLineStyle>
{
    internal const string ElementTag = "LineStyle";
    private const string WidthLabel = "width";

    public const float DefaultWidth = 1.0f;

    private float? width;

    public KmlLineStyle() : base() { }

    public float? Width { get => width; set => width = value; }

    protected override string Tag => "";

    protected internal override void Parse(XElement element)
    {
        if (element is null)
        {
            throw new ArgumentNullException("element");
        }

        base.Parse(element);

        width = KmlReadingHelpers.ReadFloatElement(element, "");
    }

    protected internal override XElement ToXml()
    {
        XElement result = base.ToXml();

        float valueOrDefault = Width.GetValueOrDefault(1.0f);
        result.Add(new XElement(XName.Get(""), valueOrDefault.ToString(CultureInfo.InvariantCulture)));

        return result;
    }

    public bool IsDefault()
    {
        if (Inline != null)
        {
            return Width == null;
        }

        return true;
    }

    public void CopyFrom(KmlLineStyle other)
    {
        if (Inline == null)
        {
            Inline = other.Inline;
        }

        if (Width == null)
        {
            Width = other.Width;
        }
    }

    public bool Equals(KmlLineStyle other)
    {
        if (other == null)
        {
            return false;
        }

        float useWidth = Width.GetValueOrDefault(1f);
        if ((Inline == null || !Inline.Equals(other.Inline)) && (Inline != null || other.Inline != null))
        {
            return false;
        }

        return useWidth.Equals(other.Width.GetValueOrDefault(1f));
    }
}
