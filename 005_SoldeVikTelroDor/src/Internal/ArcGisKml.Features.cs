/*
 * Maps three kinds of KML geometry (a single point, a polygon with an outer ring and optional
 * holes, and a timed track) between XElement trees and objects. Each class's Parse first calls
 * base.Parse, then fills its own properties from child elements, using fallbacks when a value is
 * missing. Its ToXml starts from base.ToXml and adds the same children back. Altitude mode names
 * are looked up in both directions through AltitudeModeNames.AltitudeModeNames2, with
 * ClampToGround as the mode used when the text is missing or not found.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using KmlAltitudeMode = SoldeVik.KML.AltitudeMode;

namespace SoldeVik.TelroDor.Internal;

#region KmlPoint

/// <summary>
/// A single-position geometry that stores an extrude flag, an altitude mode and one Coordinate.
/// </summary>
internal sealed class Point2 : KmlGeometry, IAltitudeSettings
{
    internal const string ElementTag = "Point";

    private const string ExtrudeName = "extrude";

    private const string AltitudeModeName = "altitudeMode";

    private const string CoordinatesName = "coordinates";

    private const Boolean ExtrudeDefault = false;

    private const KmlAltitudeMode AltitudeModeDefault =
        KmlAltitudeMode.ClampToGround;

    private Boolean isExtruded;

    private KmlAltitudeMode altitudeMode;

    private Coordinate coordinate;

    public Boolean IsExtruded
    {
        get => this.isExtruded;
        set => this.isExtruded = value;
    }

    public KmlAltitudeMode AltitudeMode
    {
        get => this.altitudeMode;
        set => this.altitudeMode = value;
    }

    public Coordinate Coordinate
    {
        get => this.coordinate;
        set => this.coordinate = value;
    }

    protected override String Tag => StringResourceDecoder.Decrypt("", 57696);

    /// <summary>
    /// Rejects a null element before touching base state, then overwrites every property, so a
    /// reused instance keeps nothing from an earlier parse.
    /// </summary>
    protected internal override void Parse(
        XElement element)
    {
        if (element == null)
        {
            throw new ArgumentNullException(
                StringResourceDecoder.Decrypt("", 60696));
        }

        base.Parse(element);
        Boolean? extrude = XmlExtensions2.GetBool(element,
            StringResourceDecoder.Decrypt("", 60828));
        // A missing or unreadable flag gives null, which GetValueOrDefault turns into false.
        this.IsExtruded = extrude.GetValueOrDefault();
        String altitudeModeString = XmlExtensions2.GetString(element,
            StringResourceDecoder.Decrypt("", 57378));
        // Text that matches no entry in the name table, including a missing element, falls back to
        // ClampToGround. A later ToXml then omits the element, so the value survives a round trip.
        this.AltitudeMode = XmlExtensions2.FindKeyByValue<KmlAltitudeMode>(
            AltitudeModeNames.AltitudeModeNames2, altitudeModeString,
            KmlAltitudeMode.ClampToGround);
        String coordinatesString = XmlExtensions2.GetString(element,
            StringResourceDecoder.Decrypt("", 61259));
        // A fresh Coordinate is made on every parse, so the old instance is never changed in
        // place; the false argument selects the Coordinate parser's non-track mode, the mode
        // Track2 does not use.
        this.Coordinate = new Coordinate();
        this.Coordinate.Parse(coordinatesString, false);
    }

    /// <summary>
    /// The extrude flag is always written, even when false, while the altitude mode is written only
    /// when it differs from the fallback Parse uses. Coordinate must be set before this call, since
    /// Format is called on it directly.
    /// </summary>
    protected internal override XElement ToXml()
    {
        XElement element = base.ToXml();
        XElement extrudeElement =
            new XElement(StringResourceDecoder.Decrypt("", 60770),
                this.IsExtruded);
        element.Add(extrudeElement);
        if (this.AltitudeMode != KmlAltitudeMode.ClampToGround)
        {
            String altitudeModeString =
                AltitudeModeNames.AltitudeModeNames2[this.AltitudeMode];
            element.Add(new XElement(StringResourceDecoder.Decrypt("", 59208),
                altitudeModeString));
        }

        String coordinatesString = this.Coordinate.Format();
        element.Add(new XElement(StringResourceDecoder.Decrypt("", 58296),
            coordinatesString));
        return element;
    }
}

#endregion

#region classes for parsing KmlPolygon

/// <summary>
/// A polygon made of one outer LinearRing and zero or more inner rings, with extrude, tessellate
/// and altitude-mode settings.
/// </summary>
internal sealed class Polygon3 : KmlGeometry, IAltitudeSettings,
    IVisibilityState
{
    internal const string ElementTag = "Polygon";

    private const string ExtrudeName = "extrude";

    private const string TessellateName = "tessellate";

    private const string AltitudeModeName = "altitudeMode";

    private const string OuterBoundaryIsName = "outerBoundaryIs";

    private const string InnerBoundaryIsName = "innerBoundaryIs";

    private const Boolean ExtrudeDefault = false;

    private const Boolean TessellateDefault = false;

    private const KmlAltitudeMode AltitudeModeDefault =
        KmlAltitudeMode.ClampToGround;

    private Boolean isExtruded;

    private Boolean isTessellated;

    private KmlAltitudeMode altitudeMode;

    private LinearRing outerBoundary;

    private List<LinearRing> innerBoundaries;

    /// <summary>
    /// Starts with an empty inner-ring list so that ToXml can enumerate it on a polygon that was
    /// built in code rather than parsed.
    /// </summary>
    public Polygon3()
    {
        this.InnerBoundaries = new List<LinearRing>();
    }

    public Boolean IsExtruded
    {
        get => this.isExtruded;
        set => this.isExtruded = value;
    }

    /// <summary>
    /// Despite its name, this property reads and writes the tessellate field, so it round-trips the
    /// tessellate flag rather than any separate visibility setting.
    /// </summary>
    public Boolean IsVisible
    {
        get => this.isTessellated;
        set => this.isTessellated = value;
    }

    public KmlAltitudeMode AltitudeMode
    {
        get => this.altitudeMode;
        set => this.altitudeMode = value;
    }

    public LinearRing OuterBoundary
    {
        get => this.outerBoundary;
        set => this.outerBoundary = value;
    }

    public List<LinearRing> InnerBoundaries
    {
        get => this.innerBoundaries;
        set => this.innerBoundaries = value;
    }

    protected override String Tag => StringResourceDecoder.Decrypt("", 61860);

    /// <summary>
    /// Like Point2.Parse, this overwrites every property. The outer boundary is required, but the
    /// inner ones are optional.
    /// </summary>
    protected internal override void Parse(
        XElement element)
    {
        if (element == null)
        {
            throw new ArgumentNullException(
                StringResourceDecoder.Decrypt("", 62167));
        }

        base.Parse(element);
        Boolean? extrude = XmlExtensions2.GetBool(element,
            StringResourceDecoder.Decrypt("", 60283));
        this.IsExtruded = extrude.GetValueOrDefault();
        Boolean? tessellate = XmlExtensions2.GetBool(element,
            StringResourceDecoder.Decrypt("", 58743));
        // The value read into tessellate is stored through IsVisible; absent means false.
        this.IsVisible = tessellate.GetValueOrDefault();
        String altitudeModeString = XmlExtensions2.GetString(element,
            StringResourceDecoder.Decrypt("", 59756));
        this.AltitudeMode = XmlExtensions2.FindKeyByValue<KmlAltitudeMode>(
            AltitudeModeNames.AltitudeModeNames2, altitudeModeString,
            KmlAltitudeMode.ClampToGround);
        // Takes the first child of the outer-boundary wrapper as the ring. If the wrapper has no
        // child element, First throws InvalidOperationException, so a polygon without an outer
        // ring fails to parse.
        XElement outerBoundaryIsElement = XmlExtensions2.FirstElement(element, StringResourceDecoder.Decrypt("", 62829))
            .Elements()
            .First();
        this.OuterBoundary = new LinearRing();
        this.OuterBoundary.Parse(outerBoundaryIsElement);
        // A new list replaces any previous one, so parsing twice does not pile up rings.
        this.InnerBoundaries = new List<LinearRing>();
        foreach (XElement item in XmlExtensions2.AllElements(element, StringResourceDecoder.Decrypt("", 58826))
            .ToList())
        {
            // Each inner-boundary wrapper contributes exactly its first child element as one ring,
            // and the rings keep document order. A wrapper with no child element makes First
            // throw.
            XElement innerBoundaryIsElement = item.Elements().First();
            LinearRing linearRing = new LinearRing();
            linearRing.Parse(innerBoundaryIsElement);
            this.InnerBoundaries.Add(linearRing);
        }
    }

    /// <summary>
    /// Both flags are always written, and the altitude mode only when it is not ClampToGround.
    /// OuterBoundary must be non-null here.
    /// </summary>
    protected internal override XElement ToXml()
    {
        XElement element = base.ToXml();
        element.Add(new XElement(StringResourceDecoder.Decrypt("", 59483),
            this.IsExtruded));
        element.Add(new XElement(StringResourceDecoder.Decrypt("", 59075),
            this.IsVisible));
        if (this.AltitudeMode != KmlAltitudeMode.ClampToGround)
        {
            String altitudeModeString =
                AltitudeModeNames.AltitudeModeNames2[this.AltitudeMode];
            element.Add(new XElement(StringResourceDecoder.Decrypt("", 58706),
                altitudeModeString));
        }

        XElement outerBoundariesElement =
            new XElement(StringResourceDecoder.Decrypt("", 63244));
        outerBoundariesElement.Add(this.OuterBoundary.ToXml());
        element.Add(outerBoundariesElement);
        // Each inner ring gets its own wrapper element, one wrapper per list entry, in list order.
        // This matches how Parse reads one ring per wrapper.
        foreach (LinearRing innerBoundary in this.InnerBoundaries)
        {
            XElement elem =
                new XElement(StringResourceDecoder.Decrypt("", 61231));
            elem.Add(innerBoundary.ToXml());
            element.Add(elem);
        }

        return element;
    }
}

#endregion

#region classes for parsing gx:Track

/// <summary>
/// A time-stamped track that keeps its time strings and its coordinates in two separate parallel
/// lists, plus an optional extended-data set.
/// </summary>
internal sealed class Track2 : KmlGeometry
{
    private const string AltitudeModeName = "altitudeMode";

    private const string WhenName = "when";

    private const string CoordName = "coord";

    private const KmlAltitudeMode AltitudeModeDefault =
        KmlAltitudeMode.ClampToGround;

    internal const string ElementTag = "Track";

    private KmlAltitudeMode altitudeMode;

    private List<String> whens;

    private List<Coordinate> coordinates;

    private ExtendedDataSet extendedData;

    internal Track2()
    {
        this.Whens = new List<String>();
        this.Coordinates = new List<Coordinate>();
    }

    public KmlAltitudeMode AltitudeMode
    {
        get => this.altitudeMode;
        set => this.altitudeMode = value;
    }

    public List<String> Whens
    {
        get => this.whens;
        set => this.whens = value;
    }

    public List<Coordinate> Coordinates
    {
        get => this.coordinates;
        set => this.coordinates = value;
    }

    public ExtendedDataSet ExtendedData
    {
        get => this.extendedData;
        set => this.extendedData = value;
    }

    protected override String Tag => StringResourceDecoder.Decrypt("", 62944);

    /// <summary>
    /// Whens and Coordinates are rebuilt from scratch. ExtendedData is always non-null after this
    /// call, and holds an empty set when the element has none.
    /// </summary>
    protected internal override void Parse(
        XElement element)
    {
        if (element == null)
        {
            throw new ArgumentNullException(
                StringResourceDecoder.Decrypt("", 61468));
        }

        base.Parse(element);
        String altitudeModeString = XmlExtensions2.GetString(element,
            StringResourceDecoder.Decrypt("", 60400));
        this.AltitudeMode = XmlExtensions2.FindKeyByValue<KmlAltitudeMode>(
            AltitudeModeNames.AltitudeModeNames2, altitudeModeString,
            KmlAltitudeMode.ClampToGround);
        this.Whens = new List<String>();
        foreach (XElement element0 in XmlExtensions2.AllElements(element, StringResourceDecoder.Decrypt("", 62014))
            .ToList())
        {
            // Casting an XElement to String yields its text content. The null check turns any null
            // into an empty entry, so every matched element still adds one string.
            String str = (String)element0;
            if (str == null)
            {
                str = String.Empty;
            }

            String whenString = str;
            // Whitespace around each time string is trimmed, but the text is not checked as a
            // date, so malformed values are kept as they are.
            this.Whens.Add(whenString.Trim());
        }

        List<XElement> coordElements = XmlExtensions2.AllElements(element, StringResourceDecoder.Decrypt("", 59034))
            .ToList();
        // The capacity is preset to the number of matched elements, since each element yields
        // exactly one Coordinate.
        this.Coordinates = new List<Coordinate>(coordElements.Count);
        foreach (XElement element0 in coordElements)
        {
            Coordinate coordinate = new Coordinate();
            String str = (String)element0;
            if (str == null)
            {
                str = String.Empty;
            }

            // The true argument selects the Coordinate parser's track mode, the mode Point2 does
            // not use for its single coordinate.
            coordinate.Parse(str, true);
            this.Coordinates.Add(coordinate);
        }

        XElement extendedDataElement = XmlExtensions2.FirstElement(element,
            StringResourceDecoder.Decrypt("", 60796));
        this.ExtendedData = new ExtendedDataSet();
        if (extendedDataElement != null)
        {
            this.ExtendedData.LoadFrom(extendedDataElement);
        }
    }

    /// <summary>
    /// Unlike Point2 and Polygon3, the altitude mode is always written here, even when it is
    /// ClampToGround. The mode must be a key of the name table, or the indexer throws.
    /// </summary>
    protected internal override XElement ToXml()
    {
        XElement element = base.ToXml();
        String altitudeModeString =
            AltitudeModeNames.AltitudeModeNames2[this.AltitudeMode];
        element.Add(new XElement(StringResourceDecoder.Decrypt("", 59527),
            altitudeModeString));
        // Writes all time strings first, then all coordinates, each in list order. Calling
        // ToString on a String returns the same text, so the culture argument has no effect.
        foreach (String when in this.Whens)
        {
            element.Add(new XElement(StringResourceDecoder.Decrypt("", 58854),
                when.ToString(CultureInfo.InvariantCulture)));
        }

        foreach (Coordinate coord in this.Coordinates)
        {
            element.Add(new XElement(StringResourceDecoder.Decrypt("", 61563),
                coord.Format()));
        }

        // The output of ExtendedData.ToXml is placed inside one newly made wrapper element rather
        // than added to the track directly.
        if (this.ExtendedData != null)
        {
            element.Add(new XElement(StringResourceDecoder.Decrypt("", 60999),
                this.ExtendedData.ToXml()));
        }

        return element;
    }
}

#endregion
