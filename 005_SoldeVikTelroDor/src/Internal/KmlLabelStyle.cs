/*
 * Holds the optional label scale of a KML label style, on top of the color handled by ColorStyle.
 * Parse and ToXml defer to the base class first, then read or append the scale, and ToXml leaves
 * the scale out when it is null. CopyFrom fills only the unset fields, and Equals treats a missing
 * scale as 1.
 */
namespace SoldeVik.TelroDor.Internal;

using System;
using System.Collections.Generic;
using System.Xml.Linq;

internal sealed class KmlLabelStyle : ColorStyle, IEquatable<KmlLabelStyle>
{
    internal const string ElementTag = "LabelStyle";
    private const string ScaleLabel = "scale";

    public const float DefaultLabelScale = 1.0f;

    private float? scale;

    public KmlLabelStyle() : base() { }

    public float? Scale { get => scale; set => scale = value; }

    protected override string Tag => "";

    protected internal override void Parse(XElement element)
    {
        if (element is null)
        {
            throw new ArgumentNullException("element");
        }

        base.Parse(element);

        scale = XmlExtensions2.GetFloat(element, "");
    }

    protected internal override XElement ToXml()
    {
        XElement result = base.ToXml();

        float? useScale = Scale;
        if (useScale.HasValue)
        {
            result.Add(new XElement(XName.Get(""), Scale));
        }

        return result;
    }

    public bool IsDefault()
    {
        if (Color != null)
        {
            return Scale == null;
        }

        return true;
    }

    /// <summary>
    /// Keeps values already set and takes only the null ones from other, which must not be null.
    /// </summary>
    public void CopyFrom(KmlLabelStyle other)
    {
        if (Color == null)
        {
            Color = other.Color;
        }

        if (Scale == null)
        {
            Scale = other.Scale;
        }
    }

    public bool Equals(KmlLabelStyle other)
    {
        if (other == null)
        {
            return false;
        }

        // An unset scale counts as 1, so null and 1.0 compare equal; the colors must both be null
        // or be equal.
        float useScale = Scale.GetValueOrDefault(1f);
        if ((Color == null || !Color.Equals(other.Color)) && (Color != null || other.Color != null))
        {
            return false;
        }

        return useScale.Equals(other.Scale.GetValueOrDefault(1f));
    }
}
