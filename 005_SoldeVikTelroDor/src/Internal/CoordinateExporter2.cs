/*
 * Exports the features of one or more layers to an Excel workbook, one row per exported point,
 * with the selected X/Y/Z coordinates beside the feature's attribute values. RunExport walks the
 * layers, giving each a unique sheet name and a row cursor, and hands them to ExportRows.
 * ExportRows projects each shape, expands it into points and writes one row per point through
 * WriteRow, after WriteHeader has written the first row. Source and outputName are shared state
 * that RunExport sets before each ExportRows call.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Tools.TableToExcel.ClosedXML;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class CoordinateExporter2 : MapTableCollector
    {
        /// <summary>
        /// One below the sheet limit of 1,048,576 rows, because row 1 holds the header; ExportRows
        /// applies it to the number of features read, not to the number of rows written.
        /// </summary>
        private const long MaxExcelRows = 1048575L;
        private const int MaxExcelColumns = 16384;

        /// <summary>
        /// Shared buffer that GetAttributeValuesString clears and refills on every call, so a
        /// returned list is only valid until the next call.
        /// </summary>
        private static readonly List<string> attributeValues = new List<string>(3);

        public SpatialReference SpatialReference { get; set; }
        public IReadOnlyDictionary<CoordinateParameter, string> SelectedXYZ { get; set; }

        internal override void RunExport(ICancelTracker cancelTracker)
        {
            cancelTracker.Message = "Calculating Count";
            ValidateSettings();

            // With no layer list, only the current Source is exported.
            if (Layers == null)
                Layers = new[] { Source };

            // Removes any earlier file before the first sheet is written.
            if (!string.IsNullOrEmpty(OutputPath) && File.Exists(OutputPath))
                File.Delete(OutputPath);

            cancelTracker.Message = "Reading features";
            cancelTracker.ThrowIfCancellationRequested();

            foreach (LayerFieldSource source in Layers)
            {
                // ExportRows, WriteHeader and the field resolver all read Source, so it must be
                // set before the cursor is opened.
                Source = source;
                cancelTracker.Message = "Reading features";
                outputName = MakeUniqueName(Source.Name);

                using (RowCursor results = Source.GetRowCursor(out long count))
                {
                    cancelTracker.ThrowIfCancellationRequested();
                    cancelTracker.InitCancelTracker(0L, 100L, 1L);
                    if (!string.IsNullOrEmpty(OutputPath))
                        ExportRows(cancelTracker, results, count);
                    // Recording the name after export keeps MakeUniqueName from reusing it for a
                    // later layer.
                    usedNames.Add(outputName);
                }
            }
        }

        internal void ExportRows(ICancelTracker progressor, RowCursor results, long rowCount)
        {
            IFieldDefinition[] fields = Source.GetFields(true).ToArray();
            // Example: a layer of 2,000,000 features gives 1,048,575, and the loop stops after
            // that many features.
            long ticksMax = Math.Min(MaxExcelRows, rowCount);
            progressor.Message = string.Format("Loading {0} from {1}", 0, ticksMax);

            using (var xls = new ClosedXmlHelper(OutputPath, outputName, true))
            {
                int rowId = 1;
                // Row 1 is the header, so data rows start at 2.
                int columnCount = WriteHeader(xls, rowId++, fields);
                var resolver = new PointExportBase.FieldValueResolver(fields, ExportDomainDescriptions, Source);
                var geomValues = new object[fields.Length];
                DateTime lastUpdate = DateTime.Now;
                AngularUnit angularUnit = null;

                // Angular formatting is used only when a conversion mode is chosen and the target
                // reference is geographic, which is why the cast to AngularUnit is guarded.
                bool asAngles = ConvertMode != XyConvertMode.NONE && SpatialReference != null && !SpatialReference.IsProjected;
                if (asAngles)
                    angularUnit = (AngularUnit)SpatialReference.Unit;

                bool[] insertedHeaderLists;
                long featureIndex = 0;
                foreach (Feature feature in results.AsFeatures())
                {
                    using (feature)
                    {
                        // When rowCount is 0 this breaks before any progress division by ticksMax.
                        if (featureIndex >= ticksMax)
                            break;
                        featureIndex++;
                        progressor.ThrowIfCancellationRequested();

                        Geometry shape = feature.GetShape();
                        if (shape.IsEmpty)
                            continue;

                        // Shapes whose reference is unknown are written in their own coordinates.
                        if (SpatialReference != null && !shape.SpatialReference.IsUnknown)
                            shape = GeometryEngine.Instance.Project(shape, SpatialReference);

                        if (shape.IsEmpty)
                            throw new InvalidOperationException("Geometries without coordinates are not supported yet");

                        // geomValues is filled once per feature and repeated on every point row of
                        // that feature.
                        resolver.FillValues(geomValues, feature, true, out insertedHeaderLists);

                        foreach (MapPoint item in GetExportPoints(shape, progressor, PointType))
                        {
                            progressor.ThrowIfCancellationRequested();
                            List<string> attributeList = GetAttributeValuesString(item, angularUnit, asAngles);
                            WriteRow(xls, rowId, attributeList, geomValues);
                            rowId++;
                        }

                        TimeSpan elapsed = DateTime.Now - lastUpdate;
                        if (elapsed.TotalMilliseconds > 100d)
                        {
                            lastUpdate = DateTime.Now;
                            progressor.Message = string.Format("Loading {0} from {1}", featureIndex, ticksMax);
                            // Progress is updated at most every 100 ms; for example, 250 of 1,000
                            // features sets position 25.
                            progressor.SetPosition(100 * featureIndex / ticksMax);
                        }
                    }
                }

                progressor.Message = string.Format("Loading {0} from {1}", featureIndex, ticksMax);
                progressor.SetPosition(100L);
                xls.Save();
            }
        }

        private List<string> GetAttributeValuesString(MapPoint item, AngularUnit unit, bool asAngles)
        {
            // Values are added in X, Y, Z order, whatever order SelectedXYZ enumerates in; a
            // missing key leaves that column out.
            attributeValues.Clear();
            if (SelectedXYZ.ContainsKey(CoordinateParameter.X))
            {
                string text;
                if (!asAngles)
                {
                    double x = item.X;
                    text = x.ToString(FormatProvider);
                }
                else
                {
                    // The unit's conversion factor scales the value before formatting; the second
                    // argument is false for X and true for Y.
                    text = FormatCoordinate(item.X * unit.ConversionFactor, false);
                }
                attributeValues.Add(text);
            }
            if (SelectedXYZ.ContainsKey(CoordinateParameter.Y))
            {
                string text;
                if (!asAngles)
                {
                    double y = item.Y;
                    text = y.ToString(FormatProvider);
                }
                else
                {
                    text = FormatCoordinate(item.Y * unit.ConversionFactor, true);
                }
                attributeValues.Add(text);
            }
            // Z is never converted to an angle.
            if (SelectedXYZ.ContainsKey(CoordinateParameter.Z))
            {
                double z = item.Z;
                string text = z.ToString(FormatProvider);
                attributeValues.Add(text);
            }
            return attributeValues;
        }

        private int WriteHeader(ClosedXmlHelper xls, int row, IFieldDefinition[] fieldsToExport)
        {
            int columnId = 1;
            string attr = "";
            // Column 1 gets an empty header because WriteRow puts the first field value there.
            xls.SetCellValue(row, columnId++, attr, true);

            // Coordinate headers follow the dictionary's enumeration order.
            string[] coordinateNames = SelectedXYZ.Select(pair => pair.Value).ToArray();
            for (int fieldId = 0; fieldId < coordinateNames.Length; fieldId++)
            {
                xls.SetCellValue(row, columnId++, coordinateNames[fieldId], true);
            }

            IEnumerable<string> headers = GetFieldNames(fieldsToExport);
            // Caps field columns at the sheet's 16,384 columns; for example, with three
            // coordinates columnId is 5 and at most 16,380 fields fit.
            int count = Math.Min(MaxExcelColumns - columnId + 1, fieldsToExport.Length);
            // The first field name is skipped because its value goes under the empty first header.
            foreach (string header in headers.Skip(1).Take(count))
            {
                xls.SetCellValue(row, columnId++, header, true);
            }
            return count;
        }

        private static void WriteRow(ClosedXmlHelper xls, int row, List<string> attributeList, object[] geomValues)
        {
            int columnId = 1;
            // Row layout matches WriteHeader: the first field value, then the coordinates, then
            // the remaining field values.
            xls.SetCellValue(row, columnId++, geomValues[0], false);
            foreach (string text in attributeList)
            {
                xls.SetCellValue(row, columnId++, text, false);
            }
            foreach (object value in geomValues.Skip(1))
            {
                xls.SetCellValue(row, columnId++, value, false);
            }
        }
    }
}
