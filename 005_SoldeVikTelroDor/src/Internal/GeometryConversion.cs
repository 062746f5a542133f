/*
 * Turns lists of line strings, rings, tracks, multi-tracks and polygons into ArcGIS Pro polylines
 * and polygons. It also converts sizes between screen pixels and points using the screen's
 * horizontal DPI, maps between .NET types and geodatabase field types to build schema fields and
 * one-row extended data, and converts a value by a unit when one is set. Each geometry method
 * follows the same steps: return null on missing or empty input, create a builder from
 * InstanceHolder3382.eegk(), pass it the hasZ flag, feed it point sequences, then finish it. The
 * two static dictionaries are the only shared state, read through private properties.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;

using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;

#endregion

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Conversion helper class between ESRI objects and XTools objects.
    /// </summary>
    internal sealed class GeometryConversion
    {
        /// <summary>
        /// Typographic points per inch; 72 points make one inch, the same factor the two DPI
        /// conversions below use.
        /// </summary>
        private const float PointsPerInch = 72.0f;

        /// <summary>
        /// Converts a list of line strings to a polyline, one part per line string.
        /// </summary>
        internal static Polyline CreatePolylineFromPaths(List<LineString> lineStrings, bool hasZ)
        {
            // Null or empty input gives null rather than an empty polyline, so callers must handle
            // null.
            if (lineStrings == null || lineStrings.Count == 0)
                return null;
            PolylineBuilderEx builder = new PolylineBuilderEx(InstanceHolder3382.eegk());
            // The caller's hasZ flag goes both to the builder here and to every point conversion
            // in the loop, so both take their setting from one value.
            InstanceHolder26411.dtqo(builder, hasZ);

            // Each line string is handed to NoticeDecoder.ehma separately, once per line string,
            // in list order.
            foreach (LineString lineString in lineStrings)
            {
                IEnumerable<MapPoint> points = NoticeChannel.ehly(NoticeBuffer.ehlw(lineString), hasZ);
                NoticeDecoder.ehma(builder, points);
            }
            return InstanceHolder26911.dtqy(builder);
        }

        /// <summary>
        /// Converts a list of linear rings to a polyline, one part per ring.
        /// </summary>
        internal static Polyline CreatePolylineFromSegments(List<LinearRing> rings, bool hasZ)
        {
            // Null or empty input gives null, as with the line string overload.
            if (rings == null || rings.Count == 0)
                return null;
            PolylineBuilderEx builder = new PolylineBuilderEx(InstanceHolder3382.eegk());
            InstanceHolder26411.dtqo(builder, hasZ);

            foreach (LinearRing ring in rings)
            {
                IEnumerable<MapPoint> points = NoticeChannel.ehly(NoticeJournal.ehmk(ring), hasZ);
                NoticeDecoder.ehma(builder, points);
            }
            return InstanceHolder26911.dtqy(builder);
        }

        /// <summary>
        /// Converts a track to a single-part polyline.
        /// </summary>
        internal static Polyline CreatePolylineFromPart(Track2 track, bool hasZ)
        {
            // A null track gives null; otherwise its points go to the builder in a single call.
            if (track == null)
                return null;
            PolylineBuilderEx builder = new PolylineBuilderEx(InstanceHolder3382.eegk());
            InstanceHolder26411.dtqo(builder, hasZ);

            IEnumerable<MapPoint> points = MailerCursor.ehlo(NoticeLoader.ehmo(track), hasZ);
            NoticeDecoder.ehma(builder, points);
            return InstanceHolder26911.dtqy(builder);
        }

        /// <summary>
        /// Converts a multi-track to a polyline, either joined into one part or one part per track.
        /// </summary>
        internal static Polyline CreatePolylineFromGroups(MultiTrack multiTrack, bool hasZ)
        {
            // A null multi-track, a null track collection or an empty one all give null; egpe is
            // read again below each time it is needed.
            if (multiTrack == null || CacheScanner.egpe(multiTrack) == null || CacheScanner.egpe(multiTrack).Count == 0)
                return null;
            PolylineBuilderEx builder = new PolylineBuilderEx(InstanceHolder3382.eegk());
            InstanceHolder26411.dtqo(builder, hasZ);

            // When ehmu is true, the points of every track are joined with SelectMany into one
            // sequence; tracks of 3 and 4 points reach ehma as one sequence of 7 points.
            if (NoticeObserver.ehmu(multiTrack))
            {
                IEnumerable<MapPoint> points = CacheScanner.egpe(multiTrack)
                    .SelectMany(track => MailerCursor.ehlo(NoticeLoader.ehmo(track), hasZ));
                NoticeDecoder.ehma(builder, points);
            }
            else
            {
                // Otherwise ehma is called once per track, in the order egpe yields them.
                foreach (Track2 track in CacheScanner.egpe(multiTrack))
                {
                    IEnumerable<MapPoint> points = MailerCursor.ehlo(NoticeLoader.ehmo(track), hasZ);
                    NoticeDecoder.ehma(builder, points);
                }
            }
            return InstanceHolder26911.dtqy(builder);
        }

        /// <summary>
        /// Adds the points as a part to the builder without repeated points, if more than one point remains.
        /// </summary>
        internal static void AddDistinctPart(PolylineBuilderEx builder, IEnumerable<MapPoint> points)
        {
            // Consecutive points are compared with InstanceHolder35711.dtxs through fzs.ckpf, and
            // the result is materialized so its count can be checked.
            List<MapPoint> distinctPoints = fzs.ckpf(points, (first, second) => InstanceHolder35711.dtxs(first, second)).ToList();
            // With fewer than two points left the builder is left unchanged and no part is added.
            if (distinctPoints.Count > 1)
                InstanceHolder229.eazi(builder, distinctPoints);
        }

        /// <summary>
        /// Convert a track to a list of <see cref="MapPoint"/> objects
        /// </summary>
        internal static List<MapPoint> ToPointList(Track2 track, bool hasZ)
        {
            // A null track gives null, not an empty list.
            if (track == null)
                return null;
            return MailerCursor.ehlo(NoticeParser.ehmw(track), hasZ).ToList();
        }

        /// <summary>
        /// Converts a list of polygons with their outer and inner boundaries to a polygon.
        /// </summary>
        internal static Polygon CreatePolygonFromRings(List<Polygon3> polygons, bool hasZ)
        {
            if (polygons == null || polygons.Count == 0)
                return null;
            PolygonBuilderEx builder = new PolygonBuilderEx(InstanceHolder3382.eegk());
            InstanceHolder26411.dtqo(builder, hasZ);
            // All polygons go into one builder: each adds its outer ring and then its inner rings,
            // so two input polygons yield one polygon carrying both sets of rings.
            foreach (Polygon3 polygon in polygons)
            {
                IEnumerable<MapPoint> outerPoints = NoticeChannel.ehly(NoticeJournal.ehmk(NoticeScanner.ehne(polygon)), hasZ);
                InstanceHolder229.eazi(builder, outerPoints);
                // Inner rings come from acnl.efak and are added right after their own outer ring.
                foreach (LinearRing innerRing in acnl.efak(polygon))
                {
                    IEnumerable<MapPoint> innerPoints = NoticeChannel.ehly(NoticeJournal.ehmk(innerRing), hasZ);
                    InstanceHolder229.eazi(builder, innerPoints);
                }
            }

            return InstanceHolder27011.dtra(builder);
        }

        /// <summary>
        ///获取屏幕水平 DPI
        /// </summary>
        /// <returns>每英寸像素数</returns>
        private static float GetScreenDpiX()
        {
            // The Graphics object on a null window handle is created only to read DpiX and is
            // disposed right after.
            using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
                return graphics.DpiX;
        }

        /// <summary>
        /// Pixels to points: at 96 DPI the ratio is 0.75, so 20 pixels give 15 points; the result
        /// is clamped to at least 0.01, so zero or negative input returns 0.01.
        /// </summary>
        internal static double ToRoundedPoints(double pixels)
        {
            float dpi = GetScreenDpiX();
            float ratio = 72.0f / dpi;
            double points = pixels * ratio;
            return Math.Max(0.01, points);
        }

        /// <summary>
        /// Points to pixels, with the ratio computed in float: at 120 DPI the ratio is about
        /// 1.6667, so 10 points give 16.666… and round to 16.67.
        /// </summary>
        internal static double ScaleToScreenDpi(double points)
        {
            float dpi = GetScreenDpiX();
            float ratio = dpi / 72.0f;// 点转像素 
            double pixels = points * ratio;
            return Math.Round(pixels, 2); // 取两位小数避免浮点误差
        }

        private static Dictionary<Type, FieldType> TypeToFieldTypeMap
        {
            get { return TypeToFieldType; }
        }

        private static Dictionary<FieldType, Type> FieldTypeToTypeMap
        {
            get { return FieldTypeToType; }
        }

        /// <summary>
        /// Unsigned types map to the signed field type of the same width, and Boolean maps to
        /// SmallInteger; a type not listed here, such as Int64 or DateTime, is not found.
        /// </summary>
        private static readonly Dictionary<Type, FieldType> TypeToFieldType = new Dictionary<Type, FieldType>()
        {
            { typeof(String), FieldType.String },
            { typeof(Int32), FieldType.Integer },
            { typeof(UInt32), FieldType.Integer },
            { typeof(Int16), FieldType.SmallInteger },
            { typeof(UInt16), FieldType.SmallInteger },
            { typeof(Single), FieldType.Single },
            { typeof(Double), FieldType.Double },
            { typeof(Boolean), FieldType.SmallInteger }
        };

        internal static SchemaField CreateFieldDefinition(SimpleField simpleField)
        {
            // A .NET type missing from the map gives null instead of a field.
            if (!GeometryConversion.TypeToFieldTypeMap.TryGetValue(simpleField.Type, out FieldType fieldType))
                return null;

            return new SchemaField(simpleField.Name, fieldType);
        }

        internal static NamedIndexItem CreateNamedField(String name, FieldType fieldType, Int32 index)
        {
            // The lookup works only as a filter: field types mapped to null (Geometry, Blob,
            // Raster, XML) or not in the map give null, and the item gets only the name and index.
            if (!GeometryConversion.FieldTypeToTypeMap.TryGetValue(fieldType, out Type type) || type == null)
                return null;
            NamedIndexItem item = new NamedIndexItem();
            item.Name = name;
            item.Index = index;
            return item;
        }

        /// <summary>
        /// Types with no .NET counterpart here map to null, and dates, IDs, GUIDs and BigInteger
        /// map to String; a round trip can change the type, since UInt32 → Integer → Int32 and
        /// Boolean → SmallInteger → Int16.
        /// </summary>
        private static readonly Dictionary<FieldType, Type> FieldTypeToType = new Dictionary<FieldType, Type>
        {
            { FieldType.SmallInteger, typeof(Int16) },
            { FieldType.Integer, typeof(Int32) },
            { FieldType.Single, typeof(Single) },
            { FieldType.Double, typeof(Double) },
            { FieldType.String, typeof(String) },
            { FieldType.Date, typeof(String) },
            { FieldType.OID, typeof(String) },
            { FieldType.Geometry, null },
            { FieldType.Blob, null },
            { FieldType.Raster, null },
            { FieldType.GUID, typeof(String) },
            { FieldType.GlobalID, typeof(String) },
            { FieldType.XML, null },
            { FieldType.BigInteger, typeof(String) },
            { FieldType.DateOnly, typeof(String) },
            { FieldType.TimeOnly, typeof(String) },
            { FieldType.TimestampOffset, typeof(String) }
        };

        private static SimpleField CreateSimpleField(String name, String alias, FieldType fieldType)
        {
            if (!GeometryConversion.FieldTypeToTypeMap.TryGetValue(fieldType, out Type type) || type == null)
                return null;

            // A null alias falls back to the name for DisplayName.
            return new SimpleField()
            {
                Name = name,
                DisplayName = alias ?? name,
                Type = type
            };
        }

        internal static ExtendedDataSet BuildFeatureRow(NamedIndexItem[] fields, Object[] values, String schemaUrl)
        {
            ExtendedDataSet extendedData = new ExtendedDataSet();

            List<SchemaData> schemaDataList = new List<SchemaData>(1);
            // SetCount sizes the list to exactly one element, so the span's slot 0 can be written
            // directly.
            CollectionsMarshal.SetCount(schemaDataList, 1);
            Span<SchemaData> span = CollectionsMarshal.AsSpan(schemaDataList);
            // Zip pairs fields and values by position and stops at the shorter array, so 3 fields
            // with 2 values give 2 SimpleData items.
            span[0] = new SchemaData
            {
                Url = schemaUrl,
                SimpleDataItems = fields
                    .Zip(values)
                    .Select(pair => new SimpleData
                    {
                        Name = pair.Item1.Name,
                        Value = pair.Item2
                    })
                    .ToList()
            };
            extendedData.DataItems = schemaDataList;

            return extendedData;
        }

        internal static KmlSchema CreateFieldMapping(FeatureLayer layer, FeatureClass featureClass, IPathResolver pathResolver)
        {
            // The name from drgc is both the schema's Name and, through pathResolver.ResolvePath,
            // its constructor argument.
            String name = DatasetNameResolver.drgc(featureClass);
            KmlSchema schema = new KmlSchema(pathResolver.ResolvePath(name))
            {
                Name = name
            };

            // 有 FeatureLayer，优先使用图层字段描述
            if (layer != null)
            {
                // Layer field descriptions are filtered by ehqa, converted with their alias and
                // field type, and those whose type has no mapped .NET type are dropped.
                schema.Fields.AddRange(
                    LayerFieldsFactory.efgy(layer)
                    .Where(description => OrderReader.ehqa(description))
                    .Select(description => GeometryConversion.CreateSimpleField(acqt.efha(description), OrderRouter.ehqc(description), FieldTypeResolver.efhg(description)))
                    .Where(field => field != null));
            }
            else
            {
                // 没有 FeatureLayer，从 FeatureClass 直接构造
                schema.Fields.AddRange(
                    FieldListReader.drgg(featureClass)
                    .Select(field => GeometryConversion.CreateSimpleField(field.Name, field.AliasName, field.FieldType))
                    .Where(field => field != null));
            }
            return schema;
        }

        internal static Double ConvertIfUnitSet(Unit unit, Double value)
        {
            Double current = value;
            Double zero = 0.0d;
            // A zero value or a null unit returns the value unchanged; otherwise value, unit and
            // dvmu's result are passed to dyec.
            if (current == zero || unit == null)
                return value;

            return SingletonHolder28412.dyec(value, unit, SelfHolder3872.dvmu());
        }
    }
}
