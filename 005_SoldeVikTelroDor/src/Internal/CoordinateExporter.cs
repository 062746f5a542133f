/*
 * Writes feature geometries to a CSV file, one line per exported point, followed by that feature's
 * attribute values. RunExport reads the fields, opens a row cursor and writes a header made of an
 * OID column, the labels of the selected coordinates and the remaining field names. For each
 * feature it projects the shape to SpatialReference when one is set, resolves the attributes once
 * and writes a line for every point that GetExportPoints yields. FormatCoordinates builds each
 * point's coordinate text in a static buffer shared by every call, so its result must be copied
 * before the next call.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Properties;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class CoordinateExporter : CsvExporter
    {
        /// <summary>
        /// Reused by every call and every instance; its capacity of three matches the X, Y and Z
        /// slots.
        /// </summary>
        private static readonly List<string> coordinateBuffer = new List<string>(3);

        /// <summary>
        /// Matches runs of CR and LF characters so that a multi-line attribute value cannot split
        /// one CSV record across lines.
        /// </summary>
        private readonly Regex cleanupPattern = new Regex(@"[\r\n]+", RegexOptions.Compiled);

        private ArcGIS.Core.Geometry.SpatialReference bocy;

        private IReadOnlyDictionary<CoordinateParameter, string> bocz;

        public override string ExportName
        {
            get
            {
                return "Feature Shape to CSV";
            }
        }

        /// <summary>
        /// Target for projection and angular formatting; when it is null, shapes keep their stored
        /// coordinates and X and Y are written unconverted.
        /// </summary>
        public ArcGIS.Core.Geometry.SpatialReference SpatialReference
        {
            get
            {
                return bocy;
            }

            set
            {
                bocy = value;
            }
        }

        /// <summary>
        /// Keys choose which coordinates are written; the values are the header labels for those
        /// columns.
        /// </summary>
        public IReadOnlyDictionary<CoordinateParameter, string> SelectedXYZ
        {
            get
            {
                return bocz;
            }

            set
            {
                bocz = value;
            }
        }

        internal override void RunExport(ICancelTracker a)
        {
            long count = 0L;
            bool[] valueFlags = null;

            Debug.WriteLine($"Export started, no tracker: {a == null}");
            a.SetMessage(Resources.PreparingExport);
            ValidateSettings();
            a.SetMessage(Resources.ReadingFields);
            IFieldDefinition[] fields = Source.GetFields(true).ToArray();
            a.ThrowIfCancellationRequested();

            using (RowCursor cursor = Source.GetRowCursor(out count))
            {
                a.ThrowIfCancellationRequested();
                a.InitCancelTracker(0L, 100L, 1L);
                Encoding encoding = Encoding ?? Encoding.UTF8;
                a.SetMessage(string.Format(Resources.ExportingRows, 0, count));

                using (StreamWriter writer = new StreamWriter(OutputPath, false, encoding))
                {
                    IEnumerable<string> fieldNames = GetFieldNames(fields);
                    string idHeader = "OID";
                    // Header pieces are concatenated with no separator of their own, so any
                    // delimiter has to come from JoinValues.
                    string coordinateHeader = JoinValues(SelectedXYZ.Select(pair => pair.Value).ToArray(), true);
                    // The first field is left out here because its value is written first on each
                    // row, under the OID header.
                    string fieldHeader = JoinValues(fieldNames.Skip(1).ToArray(), true);
                    writer.WriteLine(string.Concat(idHeader, coordinateHeader, fieldHeader));
                    a.SetPosition(5L);

                    PointExportBase.FieldValueResolver resolver = new PointExportBase.FieldValueResolver(fields, ExportDomainDescriptions, Source);
                    int processed = 0;
                    DateTime lastUpdate = DateTime.Now;
                    object[] values = new object[fields.Length];
                    AngularUnit angularUnit = null;

                    // Angular formatting applies only when a conversion mode is chosen and the
                    // target system is geographic, where its unit is cast to AngularUnit.
                    bool useAngles = ConvertMode != XyConvertMode.NONE && SpatialReference != null && !SpatialReference.IsProjected;
                    if (useAngles)
                    {
                        angularUnit = (AngularUnit)SpatialReference.Unit;
                    }

                    foreach (Feature feature in cursor.AsFeatures())
                    {
                        using (feature)
                        {
                            a.ThrowIfCancellationRequested();
                            Geometry shape = feature.GetShape();
                            // Empty shapes are skipped before projection and are not counted as
                            // processed.
                            if (shape.IsEmpty)
                            {
                                continue;
                            }

                            // Shapes whose spatial reference is unknown are written in their
                            // stored coordinates without projection.
                            if (SpatialReference != null && !shape.SpatialReference.IsUnknown)
                            {
                                shape = GeometryEngine.Instance.Project(shape, SpatialReference);
                            }

                            // An empty shape at this point can only come from the projection,
                            // because empty input was already skipped.
                            if (shape.IsEmpty)
                            {
                                throw new InvalidOperationException(Resources.ProjectionFailed);
                            }

                            // Attributes are resolved once per feature and repeated on every point
                            // line of that feature.
                            resolver.FillValues(values, feature, true, out valueFlags);

                            foreach (MapPoint point in GetExportPoints(shape, a, PointType))
                            {
                                a.ThrowIfCancellationRequested();
                                List<string> coordinates = FormatCoordinates(point, angularUnit, useAngles);
                                string coordinateText = JoinValues(coordinates.ToArray(), true);

                                string attributes = JoinValues(values.Skip(1).ToArray(), true) ?? "";
                                // Only the joined attributes are cleaned; the ID value and the
                                // coordinates are written as they are.
                                attributes = cleanupPattern.Replace(attributes, string.Empty);
                                writer.WriteLine($"{values[0]}{coordinateText}{attributes}");
                            }

                            processed++;
                            // Progress runs from 5 after the header to 100, as 5 +
                            // processed*95/count, refreshed at most every 100 ms; with count 200
                            // and 100 features done, 5 + 9500/200 = 52.
                            if ((DateTime.Now - lastUpdate).TotalMilliseconds > 100d)
                            {
                                lastUpdate = DateTime.Now;
                                a.SetMessage(string.Format(Resources.ExportingRows, processed, count));
                                a.SetPosition(5L + processed * 95 / count);
                            }
                        }
                    }

                    a.SetPosition(100L);
                }
            }
        }

        private List<string> FormatCoordinates(MapPoint point, AngularUnit unit, bool useAngles)
        {
            coordinateBuffer.Clear();

            // Values are added in the fixed order X, Y, Z, and only for keys present in
            // SelectedXYZ.
            if (SelectedXYZ.ContainsKey(CoordinateParameter.X))
            {
                // For angles, the value is scaled by the unit's ConversionFactor before
                // FormatCoordinate; the flag is true only for the Y call.
                string x = useAngles
                    ? FormatCoordinate(point.X * unit.ConversionFactor, false)
                    : point.X.ToString(FormatProvider);
                coordinateBuffer.Add(x);
            }

            if (SelectedXYZ.ContainsKey(CoordinateParameter.Y))
            {
                string y = useAngles
                    ? FormatCoordinate(point.Y * unit.ConversionFactor, true)
                    : point.Y.ToString(FormatProvider);
                coordinateBuffer.Add(y);
            }

            if (SelectedXYZ.ContainsKey(CoordinateParameter.Z))
            {
                // Z is never angle-converted and always uses FormatProvider.
                double z = point.Z;
                coordinateBuffer.Add(z.ToString(FormatProvider));
            }

            // The shared buffer itself is returned, so the caller copies it with ToArray before
            // the next point is formatted.
            return coordinateBuffer;
        }

        public CoordinateExporter()
        {
        }
    }
}
