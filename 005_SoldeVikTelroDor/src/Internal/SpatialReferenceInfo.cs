/*
 * Turns a spatial reference into an ordered list of labelled text values for display, or into a
 * dictionary of them. Name, WKID and projected/unknown state come from the interface object. Most
 * other values come from the ArcGIS SpatialReference obtained in the constructor: they are read
 * from its WKT string by plain substring searches, or from its Unit and Gcs objects. Properties
 * decides which entries appear and in what order, and ToPropertyDictionary collects them into a
 * dictionary keyed by the PropertyKeys labels.
 */
using ArcGIS.Core.Geometry;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class SpatialReferenceInfo
    {
        /// <summary>
        /// Source of Name, WkId, IsProjected and IsUnknown.
        /// </summary>
        readonly Objects.Geometry.ISpatialReference _SpatialReference;
        /// <summary>
        /// ArcGIS object whose Wkt, Unit and Gcs are read by the text-parsing members below.
        /// </summary>
        readonly ArcGIS.Core.Geometry.SpatialReference _SpatialReferenceWrapped;

        /// <summary>
        /// Throws on null, so both fields are set for every instance that gets built.
        /// </summary>
        internal SpatialReferenceInfo(Objects.Geometry.ISpatialReference spatialReference)
        {
            if (spatialReference == null)
                throw new ArgumentNullException(nameof(spatialReference));

            _SpatialReference = spatialReference;
            _SpatialReferenceWrapped = Objects.Geometry.SpatialReferenceProxy.GetOrigin(spatialReference);
        }

        public string Name
            => _SpatialReference.Name;

        public string AuthorityCode
        {
            get
            {
                // A WKID of zero or below has no code to search for in the WKT.
                if (Wkid > 0)
                {
                    var wkt = _SpatialReferenceWrapped.Wkt;
                    // Matches only the AUTHORITY clause whose code equals this WKID. For example,
                    // with WKID 4326 the text AUTHORITY["EPSG",4326] yields "EPSG". When nothing
                    // matches, Groups returns an empty Value, not null.
                    var pattern = $"AUTHORITY\\[\"(?<authority>[^\"]+)\",\\s*{Wkid}\\]";
                    return Regex.Match(wkt, pattern).Groups["authority"].Value;
                }
                return string.Empty;
            }
        }

        public int Wkid
            => _SpatialReference.WkId;

        public string ProjectionName
            => GetValueAfterIDTag("PROJECTION");

        public double FalseEasting
            => GetValueAfterParamTag("False_Easting");

        public double FalseNorthing
            => GetValueAfterParamTag("False_Northing");

        public double CentralMeridian
        {
            get
            {
                var value = GetValueAfterParamTag("Central_Meridian");
                // A zero here means the parameter is missing or really is 0. In either case the
                // Longitude_Of_Center parameter is tried, which may also be missing and give 0.
                if (value == 0d)
                    value = GetValueAfterParamTag("Longitude_Of_Center");
                return value;
            }
        }

        public double LatitudeOfOrigin
            => GetValueAfterParamTag("Latitude_Of_Origin");

        public string LinearUnitName
        {
            get
            {
                // Geographic systems report no linear unit, and Properties drops the empty string.
                if (!_SpatialReference.IsProjected)
                    return string.Empty;
                var unit = _SpatialReferenceWrapped.Unit;
                var num = unit.ConversionFactor;
                // Factors below 1 use default formatting in the current culture. Other factors use
                // a format with a literal leading space, so a factor of 1 named Meter gives
                // "Meter( 1)", and 0.3048 named Foot gives "Foot(0.3048)".
                return string.Concat(unit.Name, "(", num < 1d ? num.ToString() : num.ToString(" 0.######"), ")");
            }
        }

        public string SpheroidDescription
        {
            get
            {
                var gcs = _SpatialReferenceWrapped.Gcs;
                if (gcs == null)
                    return string.Empty;
                // The value comes from the geographic system's unit name and factor, and
                // Properties lists it under the AngularUnit key.
                var unit = gcs.Unit;
                return $"{unit.Name}({unit.ConversionFactor})";
            }
        }

        public string GCSName
        {
            get
            {
                var gcs = _SpatialReferenceWrapped.Gcs;
                if (gcs == null)
                    return null;
                return gcs.Name;
            }
        }

        public string SpheroidName
            => GetValueAfterIDTag("SPHEROID");

        public string DatumName
            => GetValueAfterIDTag("DATUM");

        public string PrimeMeridianName
            => GetValueAfterIDTag("PRIMEM");

        /// <summary>
        /// Finds the first case-insensitive TAG[" in the WKT and returns the text up to the next
        /// quote. For example, DATUM["D_WGS_1984",... gives D_WGS_1984. If the tag is missing the
        /// result is empty, and any exception from Substring is swallowed and also gives empty.
        /// </summary>
        string GetValueAfterIDTag(string tagOrder)
        {
            var text = _SpatialReferenceWrapped.Wkt;
            var str = string.Empty;
            try
            {
                var text2 = $"{tagOrder}[\"";
                var num = text.IndexOf(text2, StringComparison.InvariantCultureIgnoreCase);
                if (num >= 0)
                {
                    num += text2.Length;
                    str = text.Substring(num, text.IndexOf('"', num) - num);
                }
            }
            catch
            {
            }
            return str;
        }

        /// <summary>
        /// Finds PARAMETER["name", case-insensitively and parses the text up to the next ']'. For
        /// example, PARAMETER["False_Easting",500000.0] gives 500000. A missing parameter, an
        /// exception or text that fails to parse all give 0, so callers cannot tell absence from a
        /// real zero.
        /// </summary>
        double GetValueAfterParamTag(string tagOrder)
        {
            var text = _SpatialReferenceWrapped.Wkt;
            var str = string.Empty;
            try
            {
                var text2 = $"PARAMETER[\"{tagOrder}\",";
                var num = text.IndexOf(text2, StringComparison.InvariantCultureIgnoreCase);
                if (num >= 0)
                {
                    num += text2.Length;
                    str = text.Substring(num, text.IndexOf(']', num) - num);
                }
            }
            catch
            {
            }
            double result = 0.0;
            if (!string.IsNullOrWhiteSpace(str))
                double.TryParse(str, NumberStyles.Any, CultureInfo.InvariantCulture, out result);
            return result;
        }

        /// <summary>
        /// Reads the first SPHEROID clause, laid out as SPHEROID["name",a,invF]. The number between
        /// the first two commas is the semi-major axis, and the number between the second comma and
        /// ']' is the inverse flattening.
        /// </summary>
        bool TryGetProjectionData(out double semiMajor, out double semiMinor, out double inverseFlattening)
        {
            semiMajor = 0.0;
            semiMinor = 0.0;
            inverseFlattening = 0.0;
            try
            {
                var text = _SpatialReferenceWrapped.Wkt;
                // Ordinal case is not ignored here, unlike the tag helpers above.
                var num = text.IndexOf("SPHEROID");
                if (num < 0)
                    return false;
                num = text.IndexOf(',', num);
                var num2 = text.IndexOf(',', num + 1);
                if (!double.TryParse(text.Substring(num + 1, num2 - num - 1), NumberStyles.Any, CultureInfo.InvariantCulture, out semiMajor))
                    return false;
                num = num2;
                num2 = text.IndexOf(']', num + 1);
                if (!double.TryParse(text.Substring(num + 1, num2 - num - 1), NumberStyles.Any, CultureInfo.InvariantCulture, out inverseFlattening))
                    return false;
                // An inverse flattening of 0 is treated as a sphere, so the semi-minor axis equals
                // the semi-major axis.
                var flattening = inverseFlattening == 0.0 ? 0.0 : 1.0 / inverseFlattening;
                // The semi-minor axis is derived as b = a(1 − 1/invF). For example, a = 6378137
                // and invF = 298.257223563 give about 6356752.314.
                semiMinor = semiMajor * (1.0 - flattening);
            }
            catch
            {
                // Any malformed clause, such as a missing comma that makes Substring throw, means
                // there is no spheroid data, so none is reported.
                return false;
            }
            return true;
        }

        /// <summary>
        /// A lazy iterator: each enumeration re-reads the members and re-parses the WKT. String
        /// entries are skipped when blank. Each key is yielded at most once, and the order is
        /// fixed.
        /// </summary>
        public IEnumerable<Tuple<string, string>> Properties
        {
            get
            {
                if (_SpatialReference.IsUnknown)
                {
                    // An unknown reference produces a single entry with an empty key and nothing
                    // else.
                    yield return Tuple.Create(string.Empty, "Unknown");
                    yield break;
                }

                var name = Name;
                if (!string.IsNullOrWhiteSpace(name))
                    yield return Tuple.Create(PropertyKeys.Name, name);

                var authorityCode = AuthorityCode;
                if (!string.IsNullOrWhiteSpace(authorityCode))
                    yield return Tuple.Create(PropertyKeys.AuthorityCode, authorityCode);

                var wkid = Wkid;
                if (wkid > 0)
                    yield return Tuple.Create(PropertyKeys.Wkid, wkid.ToString());

                if (_SpatialReference.IsProjected)
                {
                    var projectionName = ProjectionName;
                    if (!string.IsNullOrWhiteSpace(projectionName))
                        yield return Tuple.Create(PropertyKeys.Projection, projectionName);

                    // These four values are always emitted for projected systems, as 0 when the
                    // parameter is absent. They are formatted with up to six decimals in the
                    // current culture.
                    yield return Tuple.Create(PropertyKeys.FalseEasting, FalseEasting.ToString("0.######"));
                    yield return Tuple.Create(PropertyKeys.FalseNorthing, FalseNorthing.ToString("0.######"));
                    yield return Tuple.Create(PropertyKeys.CentralMeridian, CentralMeridian.ToString("0.######"));
                    yield return Tuple.Create(PropertyKeys.LatitudeOfOrigin, LatitudeOfOrigin.ToString("0.######"));

                    var gcsName = GCSName;
                    if (!string.IsNullOrWhiteSpace(gcsName))
                        yield return Tuple.Create(PropertyKeys.GeographicCoordinateSystem, gcsName);

                    var linearUnitName = LinearUnitName;
                    if (!string.IsNullOrWhiteSpace(linearUnitName))
                        yield return Tuple.Create(PropertyKeys.LinearUnit, linearUnitName);
                }

                var spheroidName = SpheroidName;
                if (!string.IsNullOrWhiteSpace(spheroidName))
                    yield return Tuple.Create(PropertyKeys.SpheroidName, spheroidName);

                var datumName = DatumName;
                if (!string.IsNullOrWhiteSpace(datumName))
                    yield return Tuple.Create(PropertyKeys.Datum, datumName);

                var primeMeridianName = PrimeMeridianName;
                if (!string.IsNullOrWhiteSpace(primeMeridianName))
                    yield return Tuple.Create(PropertyKeys.PrimeMeridian, primeMeridianName);

                var spheroidDescription = SpheroidDescription;
                if (!string.IsNullOrWhiteSpace(spheroidDescription))
                    yield return Tuple.Create(PropertyKeys.AngularUnit, spheroidDescription);

                // The axis values use default current-culture formatting, not the fixed
                // six-decimal format used above.
                if (TryGetProjectionData(out var semiMajor, out var semiMinor, out var inverseFlattening))
                {
                    yield return Tuple.Create(PropertyKeys.SemiMajorAxis, $"{semiMajor}");
                    yield return Tuple.Create(PropertyKeys.SemiMinorAxis, $"{semiMinor}");
                    yield return Tuple.Create(PropertyKeys.InverseFlattening, $"{inverseFlattening}");
                }
            }
        }

        #region Factories

        /// <summary>
        /// Builds a new info object and materialises its entries. Because the keys are distinct
        /// labels, ToDictionary does not throw on duplicates.
        /// </summary>
        public static IDictionary<string, string> ToPropertyDictionary(Objects.Geometry.ISpatialReference spatialReference)
        {
            return new SpatialReferenceInfo(spatialReference).Properties.ToDictionary(p => p.Item1, p => p.Item2);
        }
        #endregion

        /// <summary>
        /// Display labels that serve both as tuple keys and as dictionary keys.
        /// </summary>
        internal static class PropertyKeys
        {
            public static string Name = "Name";
            public static string AuthorityCode = "Authority";
            public static string Wkid = "WKID";
            public static string Projection = "Projection";
            public static string FalseEasting = "False Easting";
            public static string FalseNorthing = "False Northing";
            public static string CentralMeridian = "Central Meridian";
            public static string LatitudeOfOrigin = "Latitude Of Origin";
            public static string GeographicCoordinateSystem = "Geographic Coordinate System";
            public static string LinearUnit = "Linear Unit";
            public static string SpheroidName = "Spheroid";
            public static string Datum = "Datum";
            public static string PrimeMeridian = "Prime Meridian";
            public static string AngularUnit = "Angular Unit";
            public static string SemiMajorAxis = "Semi Major";
            public static string SemiMinorAxis = "Semi Minor";
            public static string InverseFlattening = "Inverse Flattening";
        }
    }
}
