using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Tools.TableToExcel.ClosedXML;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class CoordinateExporter2 : MapTableCollector
    {
        private const long MaxExcelRows = 1048575L;
        private const int MaxExcelColumns = 16384;

        private static readonly List<string> attributeValues = new List<string>(3);

        public SpatialReference SpatialReference { get; set; }
        public IReadOnlyDictionary<CoordinateParameter, string> SelectedXYZ { get; set; }

        internal override void RunExport(ICancelTracker cancelTracker)
        {
            cancelTracker.Status = "Calculating Count";
            Initialize();

            if (Sources == null)
                Sources = new LayerCollection<LayerFieldSource>(new[] { CurrentSource });

            if (!string.IsNullOrEmpty(FileName) && File.Exists(FileName))
                File.Delete(FileName);

            cancelTracker.Status = "Reading features";
            cancelTracker.ThrowIfCanceled();

            foreach (LayerFieldSource source in Sources)
            {
                CurrentSource = source;
                cancelTracker.Status = "Reading features";
                sheetName = GetUniqueName(CurrentSource.Name);

                using (RowCursor results = CurrentSource.Search(out long count))
                {
                    cancelTracker.ThrowIfCanceled();
                    cancelTracker.SetRange(0L, 100L, 1L);
                    if (!string.IsNullOrEmpty(FileName))
                        ExportRows(cancelTracker, results, count);
                    usedNames.Add(sheetName);
                }
            }
        }

        internal void ExportRows(ICancelTracker progressor, RowCursor results, long rowCount)
        {
            IFieldDefinition[] fields = CurrentSource.GetFields(true).ToArray();
            long ticksMax = Math.Min(MaxExcelRows, rowCount);
            progressor.Status = string.Format("Loading {0} from {1}", 0, ticksMax);

            using (var xls = new ClosedXmlHelper(FileName, ClosedXmlHelper.WorkSheetName))
            {
                int rowId = 1;
                int columnCount = WriteHeader(xls, rowId++, fields);
                var resolver = new PointExportBase.FieldValueResolver(fields, ExportSettings, CurrentSource);
                var geomValues = new object[columnCount + 1];
                DateTime lastUpdate = DateTime.Now;
                AngularUnit angularUnit = null;

                bool asAngles = AngleFormat != AngleFormat.Decimal && !SpatialReference.IsProjected;
                if (asAngles)
                    angularUnit = (AngularUnit)SpatialReference.Unit;

                bool[] insertedHeaderLists;
                long featureIndex = 0;
                foreach (Feature feature in results.AsFeatures())
                {
                    using (feature)
                    {
                        if (featureIndex >= ticksMax)
                            break;
                        featureIndex++;
                        progressor.ThrowIfCanceled();

                        Geometry shape = feature.GetShape();
                        if (shape.IsEmpty)
                            continue;

                        if (SpatialReference != null && !shape.SpatialReference.IsUnknown)
                            shape = shape.ProjectTo(SpatialReference);

                        if (shape.IsEmpty)
                            throw new InvalidOperationException("Geometries without coordinates are not supported yet");

                        resolver.ExtractData(geomValues, feature, true, out insertedHeaderLists);

                        foreach (MapPoint item in GetPoints(shape, progressor, PointOptions))
                        {
                            progressor.ThrowIfCanceled();
                            List<string> attributeList = GetAttributeValuesString(item, angularUnit, asAngles);
                            WriteRow(xls, rowId, attributeList, geomValues);
                            rowId++;
                        }

                        TimeSpan elapsed = DateTime.Now - lastUpdate;
                        if (elapsed.TotalMilliseconds > 100d)
                        {
                            lastUpdate = DateTime.Now;
                            progressor.Status = string.Format("Loading {0} from {1}", featureIndex, ticksMax);
                            progressor.Progress = 100 * featureIndex / ticksMax;
                        }
                    }
                }

                progressor.Status = string.Format("Loading {0} from {1}", featureIndex, ticksMax);
                progressor.Progress = 100L;
                xls.Done();
            }
        }

        private List<string> GetAttributeValuesString(MapPoint item, AngularUnit unit, bool asAngles)
        {
            attributeValues.Clear();
            if (SelectedXYZ.ContainsKey(CoordinateParameter.X))
            {
                string text;
                if (!asAngles)
                {
                    double x = item.X;
                    text = x.ToString();
                }
                else
                {
                    text = FormatAngle(item.X * unit.ConversionFactor, true);
                }
                attributeValues.Add(text);
            }
            if (SelectedXYZ.ContainsKey(CoordinateParameter.Y))
            {
                string text;
                if (!asAngles)
                {
                    double y = item.Y;
                    text = y.ToString();
                }
                else
                {
                    text = FormatAngle(item.Y * unit.ConversionFactor, false);
                }
                attributeValues.Add(text);
            }
            if (SelectedXYZ.ContainsKey(CoordinateParameter.Z))
            {
                double z = item.Z;
                string text = z.ToString();
                attributeValues.Add(text);
            }
            return attributeValues;
        }

        private int WriteHeader(ClosedXmlHelper xls, int row, IFieldDefinition[] fieldsToExport)
        {
            int columnId = 1;
            string attr = "";
            xls.AddCell(row, columnId++, attr, true);

            string[] coordinateNames = SelectedXYZ.Select(pair => pair.Value).ToArray();
            for (int fieldId = 0; fieldId < coordinateNames.Length; fieldId++)
            {
                xls.AddCell(row, columnId++, coordinateNames[fieldId], true);
            }

            IEnumerable<string> headers = GetHeaderNames(fieldsToExport);
            int count = Math.Min(MaxExcelColumns - columnId + 1, fieldsToExport.Length);
            foreach (string header in headers.Skip(1).Take(count))
            {
                xls.AddCell(row, columnId++, header, true);
            }
            return count;
        }

        private static void WriteRow(ClosedXmlHelper xls, int row, List<string> attributeList, object[] geomValues)
        {
            int columnId = 1;
            xls.AddCell(row, columnId++, geomValues[0], false);
            foreach (string text in attributeList)
            {
                xls.AddCell(row, columnId++, text, false);
            }
            foreach (object value in geomValues.Skip(1))
            {
                xls.AddCell(row, columnId++, value, false);
            }
        }
    }
}
