/*
 * Builds display label/value pairs that describe a spatial reference. Name, WKID and the projected
 * flag come from the wrapped interface; everything else comes from the origin SpatialReference,
 * mostly by string searches in its WKT text. The search helpers return empty text, zero or false
 * when a key is missing or parsing fails. Info yields the properties lazily in a fixed order,
 * skipping empty ones and, for non-projected systems, the projection-only ones.
 * GetCoordinateSystemInfo flattens that sequence into a dictionary keyed by the PropertyNames
 * labels.
 */
using ArcGIS.Core.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.Tools.Parameters
{
    public class CoordinateSystemInfoHelper
    {
        /// <summary>
        /// Labels used as keys in Info; every value differs, so the ToDictionary call in
        /// GetCoordinateSystemInfo meets no duplicate keys.
        /// </summary>
        internal static class PropertyNames
        {
            public static string Name = nameof(Name);
            public static string GCSName = nameof(GCSName);
            public static string PrimeMeridian = nameof(PrimeMeridian);
            public static string Datum = nameof(Datum);
            public static string Spheroid = nameof(Spheroid);
            public static string SemiMajorAxis = nameof(SemiMajorAxis);
            public static string SemiMinorAxis = nameof(SemiMinorAxis);
            public static string Flattening = nameof(Flattening);

            public static string Authority = nameof(Authority);
            public static string Wkid = nameof(Wkid);
            public static string LinerUnit = nameof(LinearUnit);
            public static string AngularUnit = nameof(AngularUnit);
            public static string ProjectionName = nameof(ProjectionName);
            public static string FalseEasting = nameof(FalseEasting);
            public static string FalseNorthing = nameof(FalseNorthing);
            public static string CentralMeridian = nameof(CentralMeridian);
            public static string StandardParallel = nameof(StandardParallel);
        }

        private readonly ISpatialReference _cs;
        private readonly SpatialReference _nativeSr;

        /// <summary>
        /// Rejecting null here lets every property use _cs and _nativeSr without checks; being
        /// internal, the constructor is reached from outside the assembly only through
        /// GetCoordinateSystemInfo.
        /// </summary>
        internal CoordinateSystemInfoHelper(ISpatialReference cs)
        {
            _cs = cs ?? throw new ArgumentNullException(nameof(cs));
            _nativeSr = cs.GetOrigin();
        }

        public string Name => _cs.Name;

        public string Authority
        {
            get
            {
                // Only positive WKIDs are looked up; zero or a negative value yields empty text,
                // and Info then leaves the entry out.
                if (this.Wkid > 0)
                {
                    var prj3 = _nativeSr.Wkt;
                    var val = string.Format("Projected Coordinate System (nominal: {0})", this.Wkid);
                    return Regex.Match(prj3, val).Groups["authority"].Value;
                }
                return string.Empty;
            }
        }

        public int Wkid => _cs.WkId;

        public string ProjectionName => GetParameterText("Projection");

        public double FalseEasting => GetParameterValue("False_Easting");

        public double FalseNorthing => GetParameterValue("False_Northing");

        public double CentralMeridian
        {
            get
            {
                // A missing Central_Meridian reads as 0, so both absence and a true zero fall back
                // to Longitude_Of_Center; if that is missing too, the result stays 0.
                var value = GetParameterValue("Central_Meridian");
                if (value == 0)
                    value = GetParameterValue("Longitude_Of_Center");
                return value;
            }
        }

        public double StandardParallel => GetParameterValue("latitude_of_origin");

        public string LinearUnit
        {
            get
            {
                if (!_cs.IsProjected)
                    return String.Empty;
                var unit = _nativeSr.Unit;
                var val = unit.ConversionFactor;
                // Factors below 1 keep default formatting and others get three decimals, so a
                // factor of 0.3048 prints as 0.3048 while 1 prints as 1.000.
                return $"{unit.Name} ({(val < 1 ? val.ToString() : val.ToString("F3"))})";
            }
        }

        public string AngularUnit
        {
            get
            {
                var gcs = _nativeSr.Gcs;
                // Empty text makes Info skip this entry; GCSName returns null in the same case,
                // which Info's IsNullOrEmpty check treats alike.
                if (gcs == null)
                    return string.Empty;
                var unit = gcs.Unit;
                return $"Angular Unit ({unit.Name}: {unit.ConversionFactor})";
            }
        }

        public string GCSName
        {
            get
            {
                var gcs = _nativeSr.Gcs;
                if (gcs == null)
                    return null;
                return gcs.Name;
            }
        }

        public string PrimeMeridian => GetParameterText("Prime_Meridian");

        public string Datum => GetParameterText("Datum");

        public string Spheroid => GetParameterText("Spheroid");

        /// <summary>
        /// Finds the first case-insensitive match of the parameter followed by a double quote and
        /// returns the text up to the next quote, so for a fragment Datum"abc" it returns abc. With
        /// no closing quote, Substring gets a negative length and throws, and the catch turns that
        /// into empty text.
        /// </summary>
        private string GetParameterText(string parameter)
        {
            var prj = _nativeSr.Wkt;
            var retValue = string.Empty;
            try
            {
                var name = $"{parameter}\"";
                var pos = prj.IndexOf(name, StringComparison.InvariantCultureIgnoreCase);
                if (pos >= 0)
                {
                    pos += name.Length;
                    retValue = prj.Substring(pos, prj.IndexOf("\"", pos) - pos);
                }
            }
            catch { }
            return retValue;
        }

        /// <summary>
        /// Takes the text between PARAMETER["name" and the next closing bracket and parses it with
        /// the invariant culture. A missing parameter, a missing bracket or unparsable text all
        /// give 0, so callers cannot tell absence from a real zero.
        /// </summary>
        private double GetParameterValue(string parameter)
        {
            var prj = _nativeSr.Wkt;
            double retValue = 0;
            try
            {
                var name = $"PARAMETER[\"{parameter}\"";
                var pos = prj.IndexOf(name, StringComparison.InvariantCultureIgnoreCase);
                if (pos >= 0)
                {
                    pos += name.Length;
                    var value = prj.Substring(pos, prj.IndexOf("]", pos) - pos);
                    double.TryParse(value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out retValue);
                }
            }
            catch { }
            return retValue;
        }

        /// <summary>
        /// Reads the first SPHEROID[...] entry: it skips the name up to the first comma, parses the
        /// semi-major axis up to the next comma, then parses the inverse flattening up to the next
        /// ]. For 6378137 and 298.257223563, the flattening is about 0.0033528 and the semi-minor
        /// axis about 6356752.314.
        /// </summary>
        private bool GetSpheroidProperties(out double semiMajorAxis, out double semiMinorAxis, out double flattening)
        {
            double _flattening = 0;
            semiMajorAxis = semiMinorAxis = semiMinorAxis = flattening = 0;
            try
            {
                var prj = _nativeSr.Wkt;
                var name = $"SPHEROID[";
                var pos = prj.IndexOf(name, StringComparison.InvariantCultureIgnoreCase);
                if (pos < 0)
                    return false;

                // spheroid name
                pos = prj.IndexOf(",", pos);

                // semi major axis
                var end = prj.IndexOf(",", pos + 1);
                if (!double.TryParse(prj.Substring(pos + 1, end - pos - 1), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out semiMajorAxis))
                    return false;

                // inverse flattening
                pos = end;
                end = prj.IndexOf("]", pos + 1);
                if (!double.TryParse(prj.Substring(pos + 1, end - pos - 1), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _flattening))
                    return false;

                // An inverse flattening of 0 is treated as a sphere: flattening becomes 0 and the
                // semi-minor axis equals the semi-major one, with no division by zero.
                flattening = _flattening == 0 ? 0 : 1 / _flattening;
                semiMinorAxis = semiMajorAxis * (1 - flattening);
            }
            catch { return false; }

            return true;
        }

        /// <summary>
        /// Nothing is read until the sequence is enumerated, and each enumeration recomputes every
        /// property from the WKT. For projected systems, the four projection values are always
        /// emitted with three decimals, even when a parameter was missing and reads 0.
        /// </summary>
        public IEnumerable<Tuple<string, string>> Info
        {
            get
            {
                string val;
                int wkid;
                if (!string.IsNullOrEmpty(val = this.Name))
                    yield return Tuple.Create(PropertyNames.Name, val);
                if (!string.IsNullOrEmpty(val = this.Authority))
                    yield return Tuple.Create(PropertyNames.Authority, val);
                if ((wkid = this.Wkid) > 0)
                    yield return Tuple.Create(PropertyNames.Wkid, wkid.ToString());
                if (this._cs.IsProjected)
                {
                    if (!string.IsNullOrEmpty(val = this.ProjectionName))
                        yield return Tuple.Create(PropertyNames.ProjectionName, val);
                    yield return Tuple.Create(PropertyNames.FalseEasting, this.FalseEasting.ToString("F3"));
                    yield return Tuple.Create(PropertyNames.FalseNorthing, this.FalseNorthing.ToString("F3"));
                    yield return Tuple.Create(PropertyNames.CentralMeridian, this.CentralMeridian.ToString("F3"));
                    yield return Tuple.Create(PropertyNames.StandardParallel, this.StandardParallel.ToString("F3"));
                    if (!string.IsNullOrEmpty(val = this.LinearUnit))
                        yield return Tuple.Create(PropertyNames.LinerUnit, val);
                    if (!string.IsNullOrEmpty(val = this.GCSName))
                        yield return Tuple.Create(PropertyNames.GCSName, val);
                }
                if (!string.IsNullOrEmpty(val = this.AngularUnit))
                    yield return Tuple.Create(PropertyNames.AngularUnit, val);
                if (!string.IsNullOrEmpty(val = this.PrimeMeridian))
                    yield return Tuple.Create(PropertyNames.PrimeMeridian, val);
                if (!string.IsNullOrEmpty(val = this.Datum))
                    yield return Tuple.Create(PropertyNames.Datum, val);
                if (!string.IsNullOrEmpty(val = this.Spheroid))
                    yield return Tuple.Create(PropertyNames.Spheroid, val);
                // The three axis entries appear only when both spheroid numbers parsed; the values
                // are formatted with the current culture.
                if (this.GetSpheroidProperties(out var a, out var b, out var f))
                {
                    yield return Tuple.Create(PropertyNames.SemiMajorAxis, a.ToString());
                    yield return Tuple.Create(PropertyNames.SemiMinorAxis, b.ToString());
                    yield return Tuple.Create(PropertyNames.Flattening, f.ToString());
                }
            }
        }

        /// <summary>
        /// Enumerates Info once into a dictionary; a null cs throws ArgumentNullException from the
        /// constructor.
        /// </summary>
        public static IDictionary<string, string> GetCoordinateSystemInfo(ISpatialReference cs)
            => new CoordinateSystemInfoHelper(cs).Info.ToDictionary(i => i.Item1, i => i.Item2);
    }
}
