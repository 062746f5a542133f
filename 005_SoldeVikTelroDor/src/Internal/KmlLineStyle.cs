/*
 * Holds the optional line width of a KML line style, on top of the color handled by ColorStyle.
 * Parse defers to the base class and then reads the width. ToXml always appends a width element,
 * even when no width was set. CopyFrom fills only the unset fields, and Equals treats a missing
 * width as 1.
 */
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

        width = XmlExtensions2.GetFloat(element, "");
    }

    protected internal override XElement ToXml()
    {
        XElement result = base.ToXml();

        // A null width is written as 1. The invariant culture keeps the decimal point a dot in
        // every locale, so 2.5 is written as "2.5" and never as "2,5".
        float valueOrDefault = Width.GetValueOrDefault(1.0f);
        result.Add(new XElement(XName.Get(""), valueOrDefault.ToString(CultureInfo.InvariantCulture)));

        return result;
    }

    public bool IsDefault()
    {
        if (Color != null)
        {
            return Width == null;
        }

        return true;
    }

    /// <summary>
    /// Keeps values already set and takes only the null ones from other, which must not be null.
    /// </summary>
    public void CopyFrom(KmlLineStyle other)
    {
        if (Color == null)
        {
            Color = other.Color;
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

        // An unset width counts as 1, matching what ToXml writes; the colors must both be null or
        // be equal.
        float useWidth = Width.GetValueOrDefault(1f);
        if ((Color == null || !Color.Equals(other.Color)) && (Color != null || other.Color != null))
        {
            return false;
        }

        return useWidth.Equals(other.Width.GetValueOrDefault(1f));
    }
}
