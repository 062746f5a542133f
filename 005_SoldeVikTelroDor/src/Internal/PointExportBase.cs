/*
 * Base for point exports that turn each feature's geometry into one or more points and its
 * attribute values into writable form. A caller sets the public properties and calls ExportAsync,
 * which runs the subclass's RunExport on the ArcGIS Pro worker thread and can then open the output
 * file. GetExportPoints chooses points by category: vertices, ends, centres, label points, or
 * self-intersections found by FindOverlapPoints and de-duplicated with MapPointComparer.
 * ToDegreesMinutesSeconds and FormatCoordinate format angle values as text. FieldValueResolver
 * maps each row's values to raw values, formatted strings, or subtype and coded-domain
 * descriptions.
 */
#nullable disable

using ArcGIS.Core.Geometry;
using System.Collections.Generic;
using System.IO;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Core;
using ArcGIS.Core.Data;
using System.Linq;
using System.Diagnostics;
using System;
using System.Globalization;
using System.Threading.Tasks;
using ArcGIS.Desktop.Framework.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal
{
    internal abstract partial class PointExportBase
    {
        protected const int DefaultLimit = 100;
        private LayerFieldSource _table;
        private bool _exportFieldAliases;
        private bool _openFile;
        private string _positiveSuffix;
        private string _negativeSuffix;
        private bool _isCoordinateOrderSwapped;
        private ExportPointCategory _pointType;
        private XyConvertMode _convertMode;

        public abstract string ExportName { get; }

        public LayerFieldSource Source { get => this._table; set => this._table = value; }

        public string OutputPath { get; set; }

        public bool ExportDomainDescriptions { get; set; }

        public bool ExportFieldAliases { get => this._exportFieldAliases; set => this._exportFieldAliases = value; }

        public bool OpenFile { get => this._openFile; set => this._openFile = value; }

        public string PositiveSuffix { get => this._positiveSuffix; set => this._positiveSuffix = value; }

        public string NegativeSuffix { get => this._negativeSuffix; set => this._negativeSuffix = value; }

        public bool IsCoordinateOrderSwapped { get => this._isCoordinateOrderSwapped; set => this._isCoordinateOrderSwapped = value; }

        public ExportPointCategory PointType { get => this._pointType; set => this._pointType = value; }

        public XyConvertMode ConvertMode { get => this._convertMode; set => this._convertMode = value; }

        /// <summary>
        /// Invariant culture keeps numbers and coordinates the same whatever the user's locale, for
        /// example a '.' decimal separator.
        /// </summary>
        public IFormatProvider FormatProvider => CultureInfo.InvariantCulture;

        internal abstract void RunExport(ICancelTracker cancelTracker);

        /// <summary>
        /// The result is lazy, and there is one name per field in the same order, so headers line
        /// up with the values that FieldValueResolver.FillValues writes.
        /// </summary>
        protected IEnumerable<string> GetFieldNames(IFieldDefinition[] fields)
        {
            if (!this.ExportFieldAliases)
                return fields.Select(field => field.Name);
            else
                return fields.Select(field => field.AliasName);
        }

        /// <summary>
        /// RunExport goes through QueuedTask.Run because geodatabase and geometry calls must run on
        /// the ArcGIS Pro worker thread; this method awaits that work and then returns to the
        /// caller's context.
        /// </summary>
        public async Task ExportAsync(ICancelTracker cancelTracker)
        {
            try
            {
                await QueuedTask.Run(() => this.RunExport(cancelTracker));

                // The file is opened only after a run that was not cancelled and that left a file
                // at OutputPath; UseShellExecute hands it to whatever program the system
                // associates with its extension.
                if (this.OpenFile && !cancelTracker.IsCancellationRequested && File.Exists(this.OutputPath))
                {
                    var startInfo = new ProcessStartInfo
                    {
                        FileName = this.OutputPath,
                        UseShellExecute = true,
                    };
                    Process.Start(startInfo);
                }
            }
            catch (Exception e)
            {
                // The exception is logged and then rethrown unchanged, so the caller still sees
                // the failure.
                SingletonHolder0275.LogException(e);
                throw;
            }
        }

        /// <summary>
        /// Subclasses can override this to add checks; it throws InvalidOperationException when
        /// Source is null or ExportName is null or empty.
        /// </summary>
        protected virtual void ValidateSettings()
        {
            if (this.Source == null)
                throw new InvalidOperationException(StringResourceDecoder.Decrypt("", 57845));

            if (string.IsNullOrEmpty(this.ExportName))
                throw new InvalidOperationException(StringResourceDecoder.Decrypt("", 59782));
        }

        protected static void ThrowIfCancelled(ICancelTracker cancelTracker)
        {
            cancelTracker.ThrowIfCancellationRequested();
        }

        /// <summary>
        /// An empty geometry gives no points in any category. START, END and BOTH_ENDS read the
        /// vertex list of a polyline or polygon, and BOTH_ENDS returns two entries even when they
        /// are the same vertex.
        /// </summary>
        internal IEnumerable<MapPoint> GetExportPoints(Geometry geometry, ICancelTracker cancelTracker, ExportPointCategory category)
        {
            if (geometry.IsEmpty)
                return Array.Empty<MapPoint>();

            Multipart multipart = geometry as Multipart;

            switch (category)
            {
                case ExportPointCategory.ALL:
                    // A polyline or polygon gives all its vertices, and a multipoint gives all its
                    // points; any other geometry is taken to be a single MapPoint.
                    return (multipart?.Points ?? (geometry as Multipoint)?.Points)?.ToArray() ?? new[] { (MapPoint)geometry };

                case ExportPointCategory.START:
                    return new[] { multipart.Points.FirstOrDefault() };

                case ExportPointCategory.END:
                    return new[] { multipart.Points.LastOrDefault() };

                case ExportPointCategory.BOTH_ENDS:
                    return new[] { multipart.Points.FirstOrDefault(), multipart.Points.LastOrDefault() };

                case ExportPointCategory.INTERSECTION:
                    return this.EnumerateDistinctPoints(geometry, cancelTracker);

                case ExportPointCategory.CENTER:
                    return this.EnumerateMidpoints(geometry);

                case ExportPointCategory.LABEL:
                    // A multipoint has no area or length to take a centroid from, so the centroid
                    // of its envelope is used instead.
                    Geometry source = geometry.GeometryType == GeometryType.Multipoint
                        ? geometry.Extent
                        : geometry;
                    return new[] { GeometryEngine.Instance.Centroid(source) };

                default:
                    return Array.Empty<MapPoint>();
            }
        }

        /// <summary>
        /// The value is in radians. Whole turns are removed first; the cast truncates toward zero,
        /// so a negative angle stays negative. Seconds are rounded half away from zero to
        /// hundredths. Example: 0.5 rad is 28.64789° and gives degrees 28, seconds 233240.81
        /// truncated to 233240 and divided by 100 to 2332.40, then minutes 38 and seconds 52.40.
        /// </summary>
        protected void ToDegreesMinutesSeconds(double value, out int degrees, out int minutes, out double seconds, out int sign)
        {
            int turns = (int)(value / (2 * Math.PI));
            value -= 2 * Math.PI * turns;

            double decimalDegrees = value * 180d / Math.PI;
            degrees = (int)decimalDegrees;
            sign = decimalDegrees >= 0d ? 1 : -1;

            seconds = (int)((decimalDegrees - degrees) * 3600d * 100d + 0.5 * sign);
            seconds = seconds / 100d;

            // Rounding can carry the seconds up to a whole degree, for example 0.999999° of
            // remainder. In that case the degrees move one step in the direction of sign and 3600
            // seconds are taken off, so minutes stay below 60.
            if (Math.Abs(seconds) >= 3600d)
            {
                degrees = degrees + sign;
                seconds = seconds - sign * 3600d;
            }

            minutes = (int)(seconds / 60d);
            seconds = seconds - minutes * 60d;
        }

        /// <summary>
        /// Degrees, minutes and seconds are printed as absolute values, and the hemisphere is
        /// carried only by the suffix. The suffix is picked from sign and isLatitude, so a negative
        /// latitude and a negative longitude get different suffixes.
        /// </summary>
        protected string FormatCoordinate(double value, bool isLatitude)
        {
            this.ToDegreesMinutesSeconds(value, out int degrees, out int minutes, out double seconds, out int sign);

            // For DDM the seconds become a fraction of a minute; for example 38 minutes and 52.40
            // seconds give 38.8733 minutes.
            double decimalMinutes = minutes + seconds / 60d;
            XyConvertMode mode = this.ConvertMode;
            string text;

            if (mode == XyConvertMode.DMS)
                text = string.Format(this.FormatProvider, StringResourceDecoder.Decrypt("", 59964), Math.Abs(degrees), Math.Abs(minutes), Math.Abs(seconds));
            else if (mode == XyConvertMode.DDM)
                text = string.Format(this.FormatProvider, StringResourceDecoder.Decrypt("", 57362), Math.Abs(degrees), Math.Abs(decimalMinutes));
            else
                throw new NotSupportedException(StringResourceDecoder.Decrypt("", 57662));

            string suffix = sign > 0
                ? (isLatitude ? StringResourceDecoder.Decrypt("", 63448) : StringResourceDecoder.Decrypt("", 61203))
                : (isLatitude ? StringResourceDecoder.Decrypt("", 61567) : StringResourceDecoder.Decrypt("", 62818));

            return string.Concat(text, suffix);
        }

        /// <summary>
        /// For a polyline this is the point halfway along its total length; for other geometries it
        /// is the label point from GeometryEngine.
        /// </summary>
        protected IEnumerable<MapPoint> EnumerateMidpoints(Geometry geometry)
        {
            if (geometry is Polyline polyline)
                yield return GeometryEngine.Instance.QueryPoint(polyline, SegmentExtensionType.NoExtension, 0.5, AsRatioOrLength.AsRatio);
            else
                yield return GeometryEngine.Instance.LabelPoint(geometry);
        }

        /// <summary>
        /// Results are yielded lazily, so the overlap search runs only when the sequence is first
        /// enumerated. Duplicates found by several segment pairs are collapsed with exact
        /// coordinate equality. Each point is then rebuilt with the source geometry's spatial
        /// reference and Z/M awareness.
        /// </summary>
        protected IEnumerable<MapPoint> EnumerateDistinctPoints(Geometry geometry, ICancelTracker cancelTracker)
        {
            List<MapPoint> points = FindOverlapPoints(geometry as Multipart, cancelTracker);
            if (!points.Any())
                yield break;

            var builder = new MapPointBuilderEx(geometry.SpatialReference)
            {
                HasZ = geometry.HasZ,
                HasM = geometry.HasM,
            };
            var comparer = new MapPointComparer();

            foreach (MapPoint point in points.Distinct(comparer))
            {
                // The builder is shared across iterations, so it is reset before each point;
                // otherwise the previous point's Z or M could carry over.
                builder.SetEmpty();
                builder.SetValues(point.X, point.Y);

                if (builder.HasZ)
                    builder.Z = point.Z;

                if (builder.HasM)
                    builder.M = point.M;

                yield return builder.ToGeometry();
            }
        }

        /// <summary>
        /// Every pair of segments is compared, so the cost grows with the square of the segment
        /// count. Envelopes are worked out once up front so that pairs far apart can be skipped
        /// cheaply before any intersection is built.
        /// </summary>
        protected static List<MapPoint> FindOverlapPoints(Multipart multipart, ICancelTracker cancelTracker)
        {
            if (multipart is null)
                return null;

            Segment[] segments = multipart.Segments.ToArray();
            Envelope[] envelopes = segments.Select(segment => segment.Get2DEnvelope()).ToArray();

            var result = new List<MapPoint>();
            bool hasZ = multipart.HasZ;
            double xyTolerance = multipart.SpatialReference.XYTolerance;
            double zTolerance = multipart.SpatialReference.ZTolerance;

            for (int i = 0; i < segments.Length; i++)
            {
                for (int k = i + 1; k < segments.Length; k++)
                {
                    if (GeometryEngine.Instance.Disjoint(envelopes[i], envelopes[k]))
                        continue;

                    // Consecutive segments always meet at their shared vertex. When their
                    // envelopes only touch, that shared vertex is the only contact, so it is not
                    // reported as a crossing.
                    if (i + 1 == k && GeometryEngine.Instance.Touches(envelopes[i], envelopes[k]))
                        continue;

                    // Each segment is wrapped in its own polyline so that Intersection reports
                    // only where these two segments meet, as 0-dimensional points.
                    Polyline first = PolylineBuilderEx.CreatePolyline(new[] { segments[i] }, multipart.SpatialReference, hasZ, false);
                    Polyline second = PolylineBuilderEx.CreatePolyline(new[] { segments[k] }, multipart.SpatialReference, hasZ, false);

                    IEnumerable<MapPoint> intersections = (GeometryEngine.Instance.Intersection(first, second, GeometryDimensionType.EsriGeometry0Dimension) as Multipoint)?.Points;
                    if (intersections == null)
                        continue;

                    foreach (MapPoint point in intersections)
                    {
                        // Each intersection point is projected back onto both segments; if either
                        // projection lies farther away than the XY tolerance, the point is
                        // dropped.
                        MapPoint firstPoint = FindNearestPoint(first, point, xyTolerance);
                        MapPoint secondPoint = FindNearestPoint(second, point, xyTolerance);

                        if (firstPoint is null || secondPoint is null)
                            continue;

                        // With Z values present, a crossing in plan counts only when both segments
                        // lie at about the same height there, within the Z tolerance. This keeps
                        // segments that pass over one another in 3D from being reported.
                        if (!hasZ || Math.Abs(firstPoint.Z - secondPoint.Z) < zTolerance)
                            result.Add(point);
                    }
                }

                // The check runs once per outer segment, so cancelling takes effect within one row
                // of pair comparisons.
                if (cancelTracker != null)
                    ThrowIfCancelled(cancelTracker);
            }

            return result;
        }

        /// <summary>
        /// The nearest point is found without extending the segment past its ends, so a point
        /// beyond an end is measured to that end.
        /// </summary>
        private static MapPoint FindNearestPoint(Polyline line, MapPoint point, double tolerance)
        {
            MapPoint nearest = GeometryEngine.Instance.QueryPointAndDistance(line, SegmentExtensionType.NoExtension, point, AsRatioOrLength.AsLength,
                out _, out double distance, out _);
            return distance <= tolerance ? nearest : null;
        }

        protected internal partial class FieldValueResolver
        {
            /// <summary>
            /// The constructor fills the subtype state. If reading the table definition throws,
            /// _hasSubtypes can stay false or _subtypeNames stay null, and FillValues then takes
            /// the paths that use no subtype names.
            /// </summary>
            private readonly IReadOnlyList<Subtype> _subtypes;
            private readonly bool _hasSubtypes;
            private readonly bool _useDescriptions;
            private readonly Dictionary<int, string> _subtypeNames;
            private readonly IFieldDefinition[] _fields;
            /// <summary>
            /// These are the indexes of the export fields in the source layer, parallel to _fields,
            /// and they are used to read each row.
            /// </summary>
            private readonly int[] _fieldIndexes;
            private readonly int _subtypeFieldIndex;

            internal FieldValueResolver(IFieldDefinition[] fields, bool useDescriptions, LayerFieldSource source)
            {
                this._useDescriptions = useDescriptions;
                this._fields = fields;
                this._fieldIndexes = GetFieldIndexes(source, fields);

                try
                {
                    using (TableDefinition definition = source.Table.GetDefinition())
                    {
                        this._subtypeFieldIndex = definition.FindField(definition.GetSubtypeField());
                        this._subtypes = definition.GetSubtypes();
                        this._hasSubtypes = this._subtypes != null && this._subtypes.Any();

                        if (this._hasSubtypes && this._useDescriptions)
                            this._subtypeNames = this._subtypes.ToDictionary(subtype => subtype.GetCode(), subtype => subtype.GetName());
                    }
                }
                catch
                {
                }
            }

            private static int[] GetFieldIndexes(LayerFieldSource source, IFieldDefinition[] fields)
            {
                DataSource dataSource = source.Layer;
                return fields.Select(field => dataSource.FindField(field.Name)).ToArray();
            }

            /// <summary>
            /// values must be no longer than the field list; entry i comes from field i. isText
            /// marks the entries that were replaced by a description or a date string, so a writer
            /// can treat them as text rather than as the field's native type.
            /// </summary>
            public void FillValues(object[] values, Row row, bool formatValues, out bool[] isText)
            {
                isText = new bool[values.Length];

                if (!this._useDescriptions)
                {
                    for (int i = 0; i < values.Length; i++)
                    {
                        IFieldDefinition field = this._fields[i];
                        object value = row[this._fieldIndexes[i]];

                        if (formatValues)
                        {
                            values[i] = FormatValue(field, value);
                            continue;
                        }

                        // Dates are shifted according to their OLE Automation value. For example,
                        // an OA value of 1.5 is written as a string, 30 is moved back one day, and
                        // 61 or more is left unchanged.
                        if (value is DateTime dateTime)
                        {
                            double oaDate = dateTime.ToOADate();
                            if (oaDate < 2d)
                            {
                                values[i] = FormatValue(field, dateTime);
                                isText[i] = true;
                            }
                            else if (oaDate < 61d)
                                values[i] = dateTime.AddDays(-1d);
                            else
                                values[i] = dateTime;
                        }
                        else
                            values[i] = value;
                    }
                    return;
                }

                // Without subtypes, only the domain defined on each field is used to find a
                // description.
                if (!this._hasSubtypes)
                {
                    for (int i = 0; i < values.Length; i++)
                    {
                        IFieldDefinition field = this._fields[i];
                        object value = row[this._fieldIndexes[i]];

                        if (TryGetDomainDescription(field, value, out string description))
                        {
                            values[i] = description;
                            isText[i] = true;
                            continue;
                        }

                        values[i] = formatValues ? FormatValue(field, value) : value;
                    }
                    return;
                }

                // Descriptions depend on the row's subtype, so the subtype code and its name are
                // read once per row before any field is resolved.
                IReadOnlyList<Field> rowFields = row.GetFields();
                object subtypeCode = row[this._subtypeFieldIndex];
                bool hasSubtypeName = this.TryGetSubtypeName(subtypeCode, out string subtypeName);

                for (int i = 0; i < values.Length; i++)
                {
                    int index = this._fieldIndexes[i];
                    object value = row[index];

                    if (hasSubtypeName)
                    {
                        if (index == this._subtypeFieldIndex)
                        {
                            if (subtypeName != null)
                            {
                                values[i] = subtypeName;
                                isText[i] = true;
                                continue;
                            }
                        }
                        else
                        {
                            // Domains can differ by subtype, so the subtype matching this row's
                            // code is used to look up the field's domain. If that domain is
                            // coded-value, it takes precedence over the field definition's domain.
                            Subtype subtype = this._subtypes.First(s => s.GetCode() == Convert.ToInt32(subtypeCode));

                            if (rowFields[index].GetDomain(subtype) is CodedValueDomain codedValueDomain)
                            {
                                SortedList<object, string> codedValuePairs = codedValueDomain.GetCodedValuePairs();
                                if (value != null && codedValuePairs.TryGetValue(value, out string name) && name != null)
                                {
                                    values[i] = name;
                                    isText[i] = true;
                                    continue;
                                }
                            }
                            else if (TryGetDomainDescription(this._fields[i], value, out string description))
                            {
                                values[i] = description;
                                isText[i] = true;
                                continue;
                            }
                        }
                    }

                    values[i] = formatValues ? FormatValue(this._fields[i], value) : value;
                }
            }

            /// <summary>
            /// Uses invariant culture; a null value becomes an empty string.
            /// </summary>
            private static string FormatValue(IFieldDefinition field, object value)
            {
                return Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty;
            }

            private static bool TryGetDomainDescription(IFieldDefinition field, object value, out string description)
            {
                description = null;

                if (!(field.DomainDefinition is CodedValueDomain3 domain))
                    return false;

                Dictionary<object, string> codedValues = domain.CodedValues;
                object key = value;

                // Boxed keys compare by type as well as value, so a short 3 would not match an int
                // key 3. The value is therefore first converted to the type of the first stored
                // key.
                if (codedValues.Count > 0)
                {
                    Type keyType = codedValues.First().Key.GetType();
                    if (key != null && key.GetType() != keyType)
                        key = Convert.ChangeType(key, keyType);
                }

                return key != null && codedValues.TryGetValue(key, out description) && description != null;
            }

            private bool TryGetSubtypeName(object value, out string name)
            {
                name = null;

                if (this._subtypeNames == null || this._subtypeNames.Count == 0)
                    return false;

                // Only short and int values are treated as subtype codes; any other type,
                // including null, gives no name.
                if (!(value is short) && !(value is int))
                    return false;

                return this._subtypeNames.TryGetValue(Convert.ToInt32(value), out name);
            }
        }

        /// <summary>
        /// Points are equal only when X, Y and, if present, Z match exactly, with no tolerance.
        /// Null never equals anything, not even another null.
        /// </summary>
        public sealed class MapPointComparer : IEqualityComparer<MapPoint>
        {
            public bool Equals(MapPoint x, MapPoint y)
            {
                if (x is null || y is null || x.HasZ != y.HasZ)
                    return false;

                if (x.X != y.X)
                    return false;

                if (x.Y != y.Y)
                    return false;

                if (!x.HasZ)
                    return true;

                return x.Z == y.Z;
            }

            public int GetHashCode(MapPoint point)
            {
                // Z is left out of the hash, which is still consistent because points that are
                // equal always share X and Y.
                return point.X.GetHashCode() ^ point.Y.GetHashCode();
            }
        }
    }
}
