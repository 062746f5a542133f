/*
 * Copies polygon features from a source into this task's target feature class, reading all
 * features or only the layer's selection. ProcessAsync computes an extent, passes settings and the
 * source polygons to a PolygonWriter, and then, inside one edit operation, creates a row for each
 * polygon the writer enumerates, copying attributes from the source row with the same object id.
 * Progress from the writer goes through the static progressTracker, which ProcessAsync sets before
 * the writer is created. ExecuteAsync runs ReadSourceFlags before the base execution.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Editing;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Importer of polygon geometry whose work is driven by the static tracker and the writer's
    /// callbacks.
    /// </summary>
    internal sealed class SelectionExtentTask : FeatureImporter<TaskOptions>
    {
        private static readonly Dictionary<ErrorCode, string> ErrorMessages;
        /// <summary>
        /// Shared by every instance: ProcessAsync sets it, and the static ReportProgress reads it.
        /// </summary>
        private static ICancelTracker progressTracker;

        public SelectionExtentTask(TaskOptions options) : base(GeometryType.Polygon, options)
        {
        }

        /// <summary>
        /// Progress callback for PolygonWriter. It throws when the tracker reports cancellation and
        /// otherwise always returns true.
        /// </summary>
        private static bool ReportProgress(int value)
        {
            var tracker = progressTracker;
            CancelTrackerCheck.ThrowIfCancelled(tracker);
            SelfHolder3193.Report(progressTracker, value);
            return true;
        }

        /// <summary>
        /// Returns the first row matching the object id, or null if none matches. The caller owns
        /// the row and must dispose it.
        /// </summary>
        private static Row GetRowByObjectId(FeatureSource source, long objectId)
        {
            string fieldName = SingletonHolder26612.GetObjectIdFieldName(source);
            QueryFilter filter = new QueryFilter();
            // Builds the where clause by joining the object-id field name, the decoded operator
            // text and the id.
            QueryFilterHelper.AddWhereClause(filter, $"{fieldName}{StringResourceDecoder.Decrypt("\uE36B\uE376\uE36B", 58114)}{objectId}");
            using RowCursor cursor = TableSearchHelper.Search(FeatureClassResolver2.Resolve(source), filter, true);
            if (!RowCursorEndChecker.MoveNext(cursor))
            {
                return null;
            }

            return RowFeatureReader.ReadCurrent(cursor);
        }

        /// <summary>
        /// Extent for the writer settings. If selectedOnly is false or no layer is found, it is the
        /// whole feature class's extent. Otherwise it is the union of the selected shapes'
        /// envelopes, or null when nothing usable is selected.
        /// </summary>
        private Envelope GetExtent(bool selectedOnly)
        {
            double minx = double.MaxValue;
            double maxx = double.MinValue;
            double miny = double.MaxValue;
            double maxy = double.MinValue;
            FeatureSource source = SelfHolder4532.GetFeatureSource(Source);
            FeatureLayer layer = SingletonHolder00712.FindLayer(source);
            // Without a layer there is no selection to read, so the feature class extent is used.
            if (!selectedOnly || layer == null)
            {
                return InstanceHolder27411.GetExtent(FeatureClassResolver2.Resolve(source));
            }

            Selection selection = SelfHolder0532.GetSelection(layer);
            // A null selection, or dtbe returning 0, means no extent.
            if (selection == null || InstanceHolder06412.dtbe(selection) == 0)
            {
                return null;
            }

            using RowCursor rc = InstanceHolder25911.Search(selection, null, false);
            foreach (Feature f in InstanceHolder26011.AsFeatures(rc))
            {
                var geom = InstanceHolder27111.GetShape(f);
                // Null or empty shapes, and empty envelopes below, add nothing to the bounds.
                if (InstanceHolder27611.IsNullOrEmpty(geom))
                {
                    continue;
                }

                var env = InstanceHolder27711.GetExtent(geom);
                if (SingletonHolder12212.IsEmptyGeometry(env))
                {
                    continue;
                }

                if (InstanceHolder28011.dtru(env) < minx)
                {
                    minx = InstanceHolder28011.dtru(env);
                }

                if (InstanceHolder28111.dtrw(env) < miny)
                {
                    miny = InstanceHolder28111.dtrw(env);
                }

                if (maxx < InstanceHolder27811.dtrq(env))
                {
                    maxx = InstanceHolder27811.dtrq(env);
                }

                if (maxy < InstanceHolder27911.dtrs(env))
                {
                    maxy = InstanceHolder27911.dtrs(env);
                }
            }

            // If no envelope was added, the starting values are still in place: minx =
            // double.MaxValue > maxx = double.MinValue, so the result is null.
            if (minx > maxx)
            {
                return null;
            }

            var sr = InstanceHolder13312.GetSpatialReference(source);
            return InstanceHolder28311.CreateEnvelope(minx, miny, maxx, maxy, sr);
        }

        /// <summary>
        /// Lazy iterator that yields each non-empty shape with its object id. It reads from rc only
        /// while the caller enumerates. The explicit cast throws if a shape is not a Polygon.
        /// </summary>
        private static IEnumerable<(Polygon shape, long id)> ReadPolygons(RowCursor rc)
        {
            foreach (Feature current in InstanceHolder26011.AsFeatures(rc))
            {
                using Feature f = current;
                var shape = (Polygon)f.GetShape();
                if (InstanceHolder27611.IsNullOrEmpty(shape))
                {
                    continue;
                }

                var oid = SelfHolder0063.GetObjectId(f);
                // Shapes that need it are adjusted with a value of 0 and then simplified, and both
                // results are cast back to Polygon.
                if (GeometryCheck.RequiresAdjustment(shape))
                {
                    shape = (Polygon)GeometryAdjuster.Adjust(InstanceHolder26211.dtqk(), shape, 0d);
                    shape = (Polygon)GeometrySimplifier.Simplify(InstanceHolder26211.dtqk(), shape, true);
                }

                yield return (shape, oid);
            }
        }

        protected override async Task ProcessAsync(ICancelTracker cancelTracker)
        {
            // Must be set before the writer can call ReportProgress.
            progressTracker = cancelTracker;
            FeatureSource source = Source.FeatureSource;
            bool selectedOnly = Source.UseSelection;
            FeatureClass featureClass = FeatureClass;
            using var writer = new PolygonWriter(ReportProgress);
            // GetExtent may return null. Comparing HasZ and HasM with true makes an unset value
            // count as false.
            writer.WriteSettings(new ExportOptions4
            {
                SpatialReference = source.GetSpatialReference(),
                Extent = GetExtent(selectedOnly),
                HasZ = HasZ == true,
                HasM = HasM == true
            });
            // The cursor is disposed when this block ends, so WritePolygons has to consume the
            // lazy ReadPolygons sequence fully inside it.
            using (RowCursor rc = new FeatureQuery { Source = source, UseSelection = selectedOnly }.OpenCursor(cancelTracker, out _))
            {
                writer.WritePolygons(ReadPolygons(rc));
            }

            EditOperation operation = CreateEditOperation(SoldeVik.TelroDor.Tools.ComponentNames.DivideOverlappingAreas);
            // The feature class is invalidated before and after the inserts. One row buffer is
            // reused for every created row, and its shape is overwritten each time.
            operation.Callback(context =>
            {
                context.Invalidate(featureClass);
                // Index of the shape field, found through its name.
                int shapeIndex = featureClass.GetDefinition().FindField(featureClass.GetDefinition().GetShapeField());
                using RowBuffer rowBuffer = featureClass.CreateRowBuffer();
                IReadOnlyList<Field> fields = featureClass.GetDefinition().GetFields();
                foreach (var (polygon, id) in writer.EnumeratePolygons())
                {
                    using Row row = GetRowByObjectId(source, id);
                    // Attributes are copied only when the source row with that id still exists.
                    if (row != null)
                        AttributeCopier.Copy(rowBuffer, ObjectIds, (Feature)row, fields);
                    rowBuffer[shapeIndex] = polygon;
                    // Only the insert matters, so the returned row is disposed at once.
                    featureClass.CreateRow(rowBuffer).Dispose();
                }
                context.Invalidate(featureClass);
            }, featureClass);
            await operation.ExecuteAsync();
        }

        public override async Task
            ExecuteAsync(ICancelTracker cancelTracker)
        {
            // Runs ReadSourceFlags through codd and awaits it, so the source flags are set before
            // base.ExecuteAsync runs.
            await SingletonHolder3035.codd(ReadSourceFlags, TaskCreationOptions.None);
            await base.ExecuteAsync(cancelTracker);
        }

        static SelectionExtentTask()
        {
            // Several codes share the message from InstanceHolder1874. TableEmpty,
            // NotAFeatureLayer, NoGeometry, BaseGeometryEmpty, GeometryNotProjectable and
            // NoFeatures all map to that one message.
            ErrorMessages = new Dictionary<ErrorCode, string>
            {
                {
                    ErrorCode.TableEmpty,
                    InstanceHolder1874.GetMessage()
                },
                {
                    ErrorCode.NotAFeatureLayer,
                    InstanceHolder1874.GetMessage()
                },
                {
                    ErrorCode.TooSmallGeometry,
                    InstanceHolder1894.GetMessage()
                },
                {
                    ErrorCode.NoGeometry,
                    InstanceHolder1874.GetMessage()
                },
                {
                    ErrorCode.NotAPolygon,
                    InstanceHolder1904.GetMessage()
                },
                {
                    ErrorCode.BaseGeometryEmpty,
                    InstanceHolder1874.GetMessage()
                },
                {
                    ErrorCode.TooBigGeometry,
                    InstanceHolder1914.GetMessage()
                },
                {
                    ErrorCode.Cancelled,
                    InstanceHolder1924.GetMessage()
                },
                {
                    ErrorCode.GeometryNotProjectable,
                    InstanceHolder1874.GetMessage()
                },
                {
                    ErrorCode.NoFeatures,
                    InstanceHolder1874.GetMessage()
                }
            };
            progressTracker = null;
        }

        /// <summary>
        /// Reads the source's HasZ and HasM results and stores them on this instance through
        /// InstanceHolder1934 and InstanceHolder1944.
        /// </summary>
        private void ReadSourceFlags()
        {
            FeatureSource source = SelfHolder4532.GetFeatureSource(Source);
            InstanceHolder1934.SetValue(this, SelfHolder0763.HasZ(source));
            InstanceHolder1944.SetValue(this, SelfHolder0753.HasM(source));
        }
    }

    /// <summary>
    /// Source settings with an Enabled flag backed by a plain field.
    /// </summary>
    internal sealed class TaskOptions : SourceProperties
    {
        public bool Enabled
        {
            get => enabled;
            set => enabled = value;
        }

        private bool enabled;
    }
}
