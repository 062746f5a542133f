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

        scale = KmlReadingHelpers.ReadFloatElement(element, "");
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
        if (Inline != null)
        {
            return Scale == null;
        }

        return true;
    }

    public void CopyFrom(KmlLabelStyle other)
    {
        if (Inline == null)
        {
            Inline = other.Inline;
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

        float useScale = Scale.GetValueOrDefault(1f);
        if ((Inline == null || !Inline.Equals(other.Inline)) && (Inline != null || other.Inline != null))
        {
            return false;
        }

        return useScale.Equals(other.Scale.GetValueOrDefault(1f));
    }
}
