/*
 * Holds the optional scale, heading and icon of a KML icon style, on top of the color handled by
 * ColorStyle, and moves them between XML elements and objects. Parse and ToXml both let the base
 * class handle its part first, then read or append this class's own children. ToXml leaves out any
 * property that is null. CopyFrom fills only the unset fields from another style, and Equals
 * compares two styles with unset values read as their defaults.
 */
namespace SoldeVik.TelroDor.Internal;

using System;
using System.Collections.Generic;
using System.Xml.Linq;

internal sealed class KmlIconStyle : ColorStyle, IEquatable<KmlIconStyle>
{
    internal const string ElementTag = "IconStyle";
    private const string ScaleLabel = "scale";
    private const string HeadingLabel = "heading";

    public const float DefaultScale = 1.0f;

    public const float DefaultHeading = 0.0f;

    /// <summary>
    /// Null means no scale was given; Equals reads it as 1.
    /// </summary>
    private float? scale;

    /// <summary>
    /// Null means no heading was given; Equals reads it as 0.
    /// </summary>
    private float? heading;

    private Icon icon;

    public KmlIconStyle() : base() { }

    public float? Scale { get => scale; set => scale = value; }

    public float? Heading { get => heading; set => heading = value; }

    public Icon Icon { get => icon; set => icon = value; }

    protected override string Tag => "";

    protected internal override void Parse(XElement element)
    {
        if (element is null)
        {
            throw new ArgumentNullException("element");
        }

        base.Parse(element);

        scale = XmlExtensions2.GetFloat(element, "");
        heading = XmlExtensions2.GetFloat(element, "");

        icon = XmlExtensions2.GetValue<Icon>(element, "");
    }

    protected internal override XElement ToXml()
    {
        XElement result = base.ToXml();

        float? useScale = Scale;
        if (useScale.HasValue)
        {
            result.Add(new XElement(XName.Get(""), Scale));
        }

        if (Heading.HasValue)
        {
            result.Add(new XElement(XName.Get(""), Heading));
        }

        if (Icon != null)
        {
            result.Add(Icon.ToXml());
        }

        return result;
    }

    public bool IsDefault()
    {
        if (Color != null && Scale != null && Heading != null)
        {
            return Icon == null;
        }

        return true;
    }

    /// <summary>
    /// Keeps values already set and takes only the null ones from other, so this style's own values
    /// win; other must not be null, because each branch reads from it.
    /// </summary>
    public void CopyFrom(KmlIconStyle other)
    {
        if (Color == null)
        {
            Color = other.Color;
        }

        if (Scale == null)
        {
            Scale = other.Scale;
        }

        if (Heading == null)
        {
            Heading = other.Heading;
        }

        if (Icon == null)
        {
            Icon = other.Icon;
        }
    }

    public bool Equals(KmlIconStyle other)
    {
        if (other == null)
        {
            return false;
        }

        // An unset scale counts as 1 and an unset heading as 0, so a style with Scale null equals
        // one with Scale 1 and Heading 0.
        float useScale = Scale.GetValueOrDefault(1f);
        float useHeading = Heading.GetValueOrDefault();

        // Fails when this color is set and differs from other's, or when this color is null but
        // other's is set; two null colors pass.
        if ((Color == null || !Color.Equals(other.Color)) && (Color != null || other.Color != null))
        {
            return false;
        }

        if (!useScale.Equals(other.Scale.GetValueOrDefault(1f)))
        {
            return false;
        }

        if (!useHeading.Equals(other.Heading.GetValueOrDefault()))
        {
            return false;
        }

        // Icons match when both are null or when this icon equals other's.
        if (Icon != null)
        {
            return Icon.Equals(other.Icon);
        }

        return other.Icon == null;
    }
}
