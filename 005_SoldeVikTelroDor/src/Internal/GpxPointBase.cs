/*
 * Holds a GPX point's position, time, fix quality and descriptive text, and moves it between three
 * forms: typed properties, a flat Object[] row through Data, and an XElement through ToXml and
 * FromXml. Data's getter and setter share one fixed column order, with link strings from Elements
 * appended after the last column. ToXml writes Latitude and Longitude as attributes and each other
 * set value as a child element in a fixed order, while FromXml reads the same names back from the
 * GpxXmlHelpers.GpxNamespace namespace. EnumStrings is the one table that turns FixType values
 * into text and back, for both the row path and the XML path.
 */
using System;

using System.Collections.Generic;

using System.Globalization;

using System.Linq;

using System.Xml;

using System.Xml.Linq;



using SoldeVik.GPX;



using static SoldeVik.TelroDor.Internal.GalleryItem2.Constants;



using Double = System.Double;

using String = System.String;



namespace SoldeVik.TelroDor.Internal

{

    /// <summary>

    /// A geographic reference point that may include elevation, time data, and additional descriptive information.

    /// </summary>

    internal abstract class GpxPointBase : GpxFeatureBase, IPoint2D

    {

        /// <summary>
        /// Names for the point-specific fields, set once per static field when the class is first
        /// used; ToXml and FromXml both take their names from here, so writing and reading stay
        /// matched as long as both sides use the same entry.
        /// </summary>
        public static class GpxElementNames {
            /// <summary>
            /// Used as an attribute name, not a child element, both when Latitude is written and
            /// when it is read back.
            /// </summary>
            public static readonly string LatitudeElement = StringResourceDecoder.Decrypt("ogx", 59780);

            public static readonly string LongitudeElement = StringResourceDecoder.Decrypt("ogx", 59007);

            public static readonly string ElevationElement = StringResourceDecoder.Decrypt("ogx", 60820);

            public static readonly string Time = StringResourceDecoder.Decrypt("ogx", 57709);

            public static readonly string GeoidHeightElement = StringResourceDecoder.Decrypt("ogx", 59485);

            public static readonly string MagneticVariationElement = StringResourceDecoder.Decrypt("ogx", 62083);

            public static readonly string SymbolElement = StringResourceDecoder.Decrypt("ogx", 58266);

            public static readonly string FixType = StringResourceDecoder.Decrypt("ogx", 60626);

            public static readonly string SatellitesElement = StringResourceDecoder.Decrypt("ogx", 60901);

            public static readonly string HdopElement = StringResourceDecoder.Decrypt("ogx", 62653);

            public static readonly string VdopElement = StringResourceDecoder.Decrypt("ogx", 58950);

            public static readonly string PdopElement = StringResourceDecoder.Decrypt("ogx", 61078);

            public static readonly string AgeOfDgpsElement = StringResourceDecoder.Decrypt("ogx", 63300);

            public static readonly string DgpsStationElement = StringResourceDecoder.Decrypt("ogx", 58784);
        }

        /// <inheritdoc/>

        public double Latitude { get; set; }



        /// <inheritdoc/>

        public double Longitude { get; set; }



        /// <inheritdoc/>

        public double? Elevation { get; set; }

        public String Symbol { get; set; }

        /// <summary>
        /// IPoint2D sees the point as X = Longitude, Y = Latitude, Z = Elevation; a point at
        /// latitude 47.5, longitude 8.2 gives X 8.2 and Y 47.5, so callers using X and Y get the
        /// east-west value first.
        /// </summary>
        double IPoint2D.X => Longitude;
        double IPoint2D.Y => Latitude;
        double? IPoint2D.Z => Elevation;



        /// <inheritdoc/>

        public DateTime? Time { get; set; }



        /// <inheritdoc/>

        public double? GeoidHeight { get; set; }



        /// <inheritdoc/>

        public double? MagneticVariation { get; set; }



        /// <inheritdoc/>

        public String Source { get; set; }



        /// <inheritdoc/>

        public FixType? FixType2 { get; set; }



        /// <inheritdoc/>

        public int? SatelliteCount { get; set; }



        /// <inheritdoc/>

        public double? Hdop { get; set; }



        /// <inheritdoc/>

        public double? Vdop { get; set; }



        /// <inheritdoc/>

        public double? Pdop { get; set; }



        /// <inheritdoc/>

        public double? AgeOfDgpsData { get; set; }



        /// <inheritdoc/>

        public int? DgpsStationId { get; set; }



        /// <inheritdoc/>

        public override Object[] Data
        {
            get
            {
                // Column order is fixed and shared with the setter: 0 Name, 1 Description, 2
                // Summary, 3 Symbol, 4 Time, 5 Elevation, 6 GeoidHeight, 7 MagneticVariation, 8
                // Source, 9 Type, 10 FixType text, 11 to 16 SatelliteCount, Hdop, Vdop, Pdop,
                // AgeOfDgpsData, DgpsStationId.
                var data = new List<Object> { Name, Description, Summary, Symbol, Time, Elevation, GeoidHeight, MagneticVariation, Source, Type, FixType2 == null ? null : EnumStrings[FixType2!.Value], SatelliteCount, Hdop, Vdop, Pdop, AgeOfDgpsData, DgpsStationId };

                var links = Elements;
                // Links follow column 16 as strings, so a point with two links yields a 19-entry
                // row; a null link becomes a null entry rather than being dropped.
                if (links != null && links.Count > 0) data.AddRange(links.Select(link => link?.ToString()));

                return data.ToArray();
            }
            set
            {
                // Columns 0 to 5 are applied only when the row has at least Columns.Length
                // entries; a shorter row leaves those properties untouched.
                if (value.Length >= Columns.Length)
                {
                    if (value[0] != null) Name = Convert.ToString(value[0]);
                    if (value[1] != null) Description = Convert.ToString(value[1]);
                    if (value[2] != null) Summary = Convert.ToString(value[2]);
                    if (value[3] != null) Symbol = Convert.ToString(value[3]);
                    try { if (value[4] != null) Time = Convert.ToDateTime(value[4]); } catch { }
                    try { if (value[5] != null) Elevation = Convert.ToDouble(value[5]); } catch { }
                }

                // Rows shorter than AttributesLength stop here, so columns 6 to 16 are read only
                // from rows long enough to carry them.
                if (value.Length < AttributesLength) return;

                try { if (value[6] != null) GeoidHeight = Convert.ToDouble(value[6]); } catch { }
                try { if (value[7] != null) MagneticVariation = Convert.ToDouble(value[7]); } catch { }
                if (value[8] != null) Source = Convert.ToString(value[8]);
                if (value[9] != null) Type = Convert.ToString(value[9]);

                // The FixType cell holds the text the getter produced from EnumStrings; empty text
                // clears FixType2, other text is looked up by value with FixType.None passed as
                // the fallback.
                if (value[10] != null)
                {
                    var fixType = value[10].ToString();
                    FixType2 = string.IsNullOrEmpty(fixType) ? null : XmlExtensions.LookupKeyByValue<FixType>(fixType!, EnumStrings, global::SoldeVik.GPX.FixType.None);
                }

                try { if (value[11] != null) SatelliteCount = Convert.ToInt32(value[11]); } catch { }
                try { if (value[12] != null) Hdop = Convert.ToDouble(value[12]); } catch { }
                try { if (value[13] != null) Vdop = Convert.ToDouble(value[13]); } catch { }
                try { if (value[14] != null) Pdop = Convert.ToDouble(value[14]); } catch { }
                try { if (value[15] != null) AgeOfDgpsData = Convert.ToDouble(value[15]); } catch { }
                try { if (value[16] != null) DgpsStationId = Convert.ToInt32(value[16]); } catch { }
            }
        }



        /// <inheritdoc/>

        public GpxPointBase(GpxContext parent) : base(parent) { }



        /// <inheritdoc/>

        public override XElement ToXml(XNamespace? gpx = null)

        {

            // base.ToXml creates the element and fills the shared feature parts; everything below
            // is added to that element.
            XElement xml = base.ToXml(gpx);



            // Latitude and Longitude are written on every call, even when 0.0; LINQ to XML formats
            // the doubles in XML form, independent of culture.
            xml.Add(new XAttribute(GpxElementNames.LatitudeElement, Latitude));

            xml.Add(new XAttribute(GpxElementNames.LongitudeElement, Longitude));

            // Optional values are written only when set, so a null property produces no element
            // and FromXml then leaves that property unchanged.
            if (Elevation != null) xml.Add(new XElement(gpx! + GpxElementNames.ElevationElement, Elevation.Value));

            // Time is formatted with a format string from StringResourceDecoder.Decrypt and gets a
            // second decoded string appended; FromXml reads it back with RoundtripKind.
            if (Time != null) xml.Add(new XElement(gpx! + GpxElementNames.Time, Time.Value.ToString(StringResourceDecoder.Decrypt("ogx", 59494)) + StringResourceDecoder.Decrypt("ogx", 59640)));

            if (GeoidHeight != null) xml.Add(new XElement(gpx! + GpxElementNames.GeoidHeightElement, GeoidHeight.Value));

            if (MagneticVariation != null) xml.Add(new XElement(gpx! + GpxElementNames.MagneticVariationElement, MagneticVariation.Value));

            // Summary is stored under the StyleName element and Source under IconName; FromXml
            // uses the same pairs, so changing the name on one side alone breaks round trips.
            if (!String.IsNullOrEmpty(Name)) xml.Add(new XElement(gpx! + GpxFeatureBase.GpxFeatureNames.Name, Name));

            if (!String.IsNullOrEmpty(Summary)) xml.Add(new XElement(gpx! + GpxFeatureBase.GpxFeatureNames.StyleName, Summary));

            if (!String.IsNullOrEmpty(Description)) xml.Add(new XElement(gpx! + GpxFeatureBase.GpxFeatureNames.Description, Description));

            if (!String.IsNullOrEmpty(Source)) xml.Add(new XElement(gpx! + GpxFeatureBase.GpxFeatureNames.IconName, Source));



            // Child elements from WriteChildElements go between the descriptive text and Symbol;
            // the order of the Add calls is the element order in the output.
            WriteChildElements(xml, gpx);



            if (!String.IsNullOrEmpty(Symbol)) xml.Add(new XElement(gpx! + GpxElementNames.SymbolElement, Symbol));

            if (!String.IsNullOrEmpty(Type)) xml.Add(new XElement(gpx! + GpxFeatureBase.GpxFeatureNames.Type, Type));

            // The EnumStrings indexer throws KeyNotFoundException for a FixType value that is not
            // one of its five keys.
            if (FixType2 != null) xml.Add(new XElement(gpx! + GpxElementNames.FixType, EnumStrings[FixType2!.Value]));

            if (SatelliteCount != null) xml.Add(new XElement(gpx! + GpxElementNames.SatellitesElement, SatelliteCount.Value));

            if (Hdop != null) xml.Add(new XElement(gpx! + GpxElementNames.HdopElement, Hdop.Value));

            if (Vdop != null) xml.Add(new XElement(gpx! + GpxElementNames.VdopElement, Vdop.Value));

            if (Pdop != null) xml.Add(new XElement(gpx! + GpxElementNames.PdopElement, Pdop.Value));

            if (AgeOfDgpsData != null) xml.Add(new XElement(gpx! + GpxElementNames.AgeOfDgpsElement, AgeOfDgpsData.Value));

            if (DgpsStationId != null) xml.Add(new XElement(gpx! + GpxElementNames.DgpsStationElement, DgpsStationId.Value));



            ReadValues(xml);



            return xml;

        }



        /// <inheritdoc/>

        public override void FromXml(XElement? xml)

        {

            // A null element is ignored and every property keeps its current value.
            if (xml == null) return;



            // Continues only when xml.HasElementValue(ElementTag) is true; otherwise nothing,
            // including the base fields, is changed.
            if (!xml.HasElementValue(ElementTag)) return;



            base.FromXml(xml);



            // Both coordinate attributes are required: a missing one makes .Value throw
            // NullReferenceException, and invariant-culture parsing reads "47.5" as 47.5 in any
            // locale.
            Latitude = double.Parse(xml.Attribute(GpxElementNames.LatitudeElement)!.Value, CultureInfo.InvariantCulture);

            Longitude = double.Parse(xml.Attribute(GpxElementNames.LongitudeElement)!.Value, CultureInfo.InvariantCulture);

            // Each optional child is looked up twice, once to test and once to read; an absent
            // element leaves the property as it was rather than clearing it.
            if (null != xml.Element(GpxXmlHelpers.GpxNamespace + GpxFeatureBase.GpxFeatureNames.Name)) Name = Convert.ToString(xml.Element(GpxXmlHelpers.GpxNamespace + GpxFeatureBase.GpxFeatureNames.Name)!.Value);

            if (null != xml.Element(GpxXmlHelpers.GpxNamespace + GpxFeatureBase.GpxFeatureNames.StyleName)) Summary = Convert.ToString(xml.Element(GpxXmlHelpers.GpxNamespace + GpxFeatureBase.GpxFeatureNames.StyleName)!.Value);

            if (null != xml.Element(GpxXmlHelpers.GpxNamespace + GpxFeatureBase.GpxFeatureNames.Description)) Description = Convert.ToString(xml.Element(GpxXmlHelpers.GpxNamespace + GpxFeatureBase.GpxFeatureNames.Description)!.Value);

            if (null != xml.Element(GpxXmlHelpers.GpxNamespace + GpxFeatureBase.GpxFeatureNames.IconName)) Source = Convert.ToString(xml.Element(GpxXmlHelpers.GpxNamespace + GpxFeatureBase.GpxFeatureNames.IconName)!.Value);



            // Links are read at the same point in the sequence where ToXml writes its child
            // elements.
            ReadLinkElements(xml);



            // XmlConvert parses XML number syntax regardless of culture, and malformed text throws
            // FormatException here, unlike the Data setter, which swallows conversion errors.
            if (null != xml.Element(GpxXmlHelpers.GpxNamespace + GpxElementNames.ElevationElement)) Elevation = XmlConvert.ToDouble(xml.Element(GpxXmlHelpers.GpxNamespace + GpxElementNames.ElevationElement)!.Value);

            // RoundtripKind keeps the kind implied by the text, so a value ending in Z comes back
            // as DateTimeKind.Utc.
            if (null != xml.Element(GpxXmlHelpers.GpxNamespace + GpxElementNames.Time)) Time = XmlConvert.ToDateTime(xml.Element(GpxXmlHelpers.GpxNamespace + GpxElementNames.Time)!.Value, XmlDateTimeSerializationMode.RoundtripKind);

            if (null != xml.Element(GpxXmlHelpers.GpxNamespace + GpxElementNames.GeoidHeightElement)) GeoidHeight = XmlConvert.ToDouble(xml.Element(GpxXmlHelpers.GpxNamespace + GpxElementNames.GeoidHeightElement)!.Value);

            if (null != xml.Element(GpxXmlHelpers.GpxNamespace + GpxElementNames.MagneticVariationElement)) MagneticVariation = XmlConvert.ToDouble(xml.Element(GpxXmlHelpers.GpxNamespace + GpxElementNames.MagneticVariationElement)!.Value);

            if (null != xml.Element(GpxXmlHelpers.GpxNamespace + GpxElementNames.SymbolElement)) Symbol = Convert.ToString(xml.Element(GpxXmlHelpers.GpxNamespace + GpxElementNames.SymbolElement)!.Value);

            if (null != xml.Element(GpxXmlHelpers.GpxNamespace + GpxFeatureBase.GpxFeatureNames.Type)) Type = Convert.ToString(xml.Element(GpxXmlHelpers.GpxNamespace + GpxFeatureBase.GpxFeatureNames.Type)!.Value);



            // Unlike the other optional fields, FixType2 is assigned on every call: a missing or
            // empty element sets it to null.
            var fixType = xml.Element(GpxXmlHelpers.GpxNamespace + GpxElementNames.FixType)?.Value;

            FixType2 = string.IsNullOrEmpty(fixType) ? null : XmlExtensions.LookupKeyByValue<FixType>(fixType!, EnumStrings, global::SoldeVik.GPX.FixType.None);



            // Integer fields use XmlConvert.ToInt32, so text such as "7.0" throws instead of being
            // rounded.
            if (null != xml.Element(GpxXmlHelpers.GpxNamespace + GpxElementNames.SatellitesElement)) SatelliteCount = XmlConvert.ToInt32(xml.Element(GpxXmlHelpers.GpxNamespace + GpxElementNames.SatellitesElement)!.Value);

            if (null != xml.Element(GpxXmlHelpers.GpxNamespace + GpxElementNames.HdopElement)) Hdop = XmlConvert.ToDouble(xml.Element(GpxXmlHelpers.GpxNamespace + GpxElementNames.HdopElement)!.Value);

            if (null != xml.Element(GpxXmlHelpers.GpxNamespace + GpxElementNames.VdopElement)) Vdop = XmlConvert.ToDouble(xml.Element(GpxXmlHelpers.GpxNamespace + GpxElementNames.VdopElement)!.Value);

            if (null != xml.Element(GpxXmlHelpers.GpxNamespace + GpxElementNames.PdopElement)) Pdop = XmlConvert.ToDouble(xml.Element(GpxXmlHelpers.GpxNamespace + GpxElementNames.PdopElement)!.Value);

            if (null != xml.Element(GpxXmlHelpers.GpxNamespace + GpxElementNames.AgeOfDgpsElement)) AgeOfDgpsData = XmlConvert.ToDouble(xml.Element(GpxXmlHelpers.GpxNamespace + GpxElementNames.AgeOfDgpsElement)!.Value);

            if (null != xml.Element(GpxXmlHelpers.GpxNamespace + GpxElementNames.DgpsStationElement)) DgpsStationId = XmlConvert.ToInt32(xml.Element(GpxXmlHelpers.GpxNamespace + GpxElementNames.DgpsStationElement)!.Value);



            // Attributes are read last, after all child elements have been applied.
            ReadAttributes(xml);

        }



        /// <summary>
        /// Two-way table between FixType and its text: ToXml and the Data getter index it by key,
        /// while FromXml and the Data setter search its values through
        /// XmlExtensions.LookupKeyByValue; it holds five entries.
        /// </summary>
        private static Dictionary<FixType, String> EnumStrings { get; } = new()

        {

            { global::SoldeVik.GPX.FixType.None, StringResourceDecoder.Decrypt("ogx", 62924) },

            { global::SoldeVik.GPX.FixType.TwoDimensional, StringResourceDecoder.Decrypt("ogx", 61011) },

            { global::SoldeVik.GPX.FixType.ThreeDimensional, StringResourceDecoder.Decrypt("ogx", 58355) },

            { global::SoldeVik.GPX.FixType.DGPS, StringResourceDecoder.Decrypt("ogx", 60065) },

            { global::SoldeVik.GPX.FixType.PPS, StringResourceDecoder.Decrypt("ogx", 60228) },

        };

    }

}
