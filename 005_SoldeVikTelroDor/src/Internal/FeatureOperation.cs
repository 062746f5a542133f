/*
 * Runs a cursor-driven pass over a layer's table, handing each row to a processor that projects
 * and simplifies the feature's shape before a subclass applies it. FeatureOperation builds one
 * FeatureProcessor in BeforeProcess, and every FeatureRowWorker made by CreateItem wraps that same
 * instance, so counters are shared across rows. The processor copies SpatialReference and
 * ProjectionTransformation when constructed, so changes after that point do not reach it.
 */
using System;

using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;

using SoldeVik.TelroDor.Core;
using ArcGIS.Desktop.Core;

namespace SoldeVik.TelroDor.Internal
{
    internal abstract class FeatureOperation : CursorQueryBase<FeatureQuery>
    {
        protected FeatureProcessor Processor;

        private Table _table;

        protected abstract FeatureProcessor CreateProcessor(ICancelTracker cancelTracker);

        public SpatialReference SpatialReference { get; set; }
        public ProjectionTransformation ProjectionTransformation { get; set; }
        
        public FeatureClass FeatureClass => Target as FeatureClass;

        /// <summary>
        /// Turns on row recycling and turns off filter application on the query.
        /// </summary>
        protected FeatureOperation(DataSource req, bool poly) : base(req, poly, true, null)
        {
            Query.Recycling = true;
            Query.ApplyFilter = false;
        }

        protected override Table GetTable()
        {
            // Reads Layer.Table once and caches it; later calls return that table even if Layer
            // changes.
            return _table ??= Layer.Table;
        }

        protected override void BeforeProcess(ICancelTracker cancelTracker)
        {
            // Must run before CreateItem, which passes this field to each worker; a null here
            // would reach every worker.
            Processor = CreateProcessor(cancelTracker);
        }

        protected override LayerProcessorBase.RowProcessor CreateItem(RowCursor cursor)
        {
            return new FeatureRowWorker(Processor);
        }

        #region private classes

        /// <summary>
        /// Passes each table row to the <see cref="FeatureProcessor"/>
        /// </summary>
        public class FeatureRowWorker : LayerProcessorBase.RowProcessor
        {
            protected ICancelTracker cancelTracker;
            private readonly FeatureProcessor _itemExtract;

            public FeatureRowWorker(FeatureProcessor itemExtract)
            {
                _itemExtract = itemExtract;
            }

            protected override void ProcessRow(Row row, ICancelTracker cancelTracker)
            {
                this.cancelTracker = cancelTracker;

                _itemExtract.ProcessFeature(row as Feature, cancelTracker);

                // The row is disposed right after processing, so nothing may keep it past
                // ProcessFeature.
                if (row is IDisposable dis)
                    dis.Dispose();
            }

            protected override string DoDescription(long nextIndex)
            {
                _itemExtract.Description(nextIndex);

                return _itemExtract.Description(nextIndex);
            }
        }

        #endregion

        #region FeatureProcessor

        /// <summary>
        /// Abstract policy that projects feature geometries and hands them to the concrete implementation
        /// </summary>
        public abstract class FeatureProcessor
        {
            private const int ItemModulus = 100;

            private long _total;
            private long _id;

            private readonly SpatialReference _outputSR;
            private readonly ProjectionTransformation _pt;

            protected FeatureProcessor(FeatureOperation operation)
            {
                _outputSR = operation.SpatialReference;
                _pt = operation.ProjectionTransformation;
            }

            public long TotalRows
            {
                set
                {
                    // Only the first nonzero value sticks: setting 500 then 800 keeps 500, and
                    // setting 0 leaves it open to a later value.
                    if (_total == 0)
                        _total = value;
                }
            }

            protected virtual string LogTitle => LocalizableStrings.ProcessFeatureAt;

            protected abstract void ApplyGeometry(Feature feature, int featureType, Geometry output);

            /// <summary>
            /// do edit of feature into table
            /// </summary>
            public void ProcessFeature(Feature feature, ICancelTracker cancelTracker)
            {
                // A null shape skips the feature entirely, including the progress count.
                Geometry geometryOut = GetGeometry(feature);

                if (geometryOut == null)
                    return;
                
                var outSR = _outputSR;
                // With no output reference, the shape keeps its own; a transformation is used only
                // when an output reference is also set, and then takes priority over plain
                // projection.
                if (outSR != null)
                {
                    if (_pt != null)
                        geometryOut = GeometryEngine.Instance.ProjectEx(geometryOut, _pt);
                    else
                        geometryOut = GeometryEngine.Instance.Project(geometryOut, outSR);
                }

                // Empty geometry is passed on unsimplified.
                if (!geometryOut.IsEmpty)
                        geometryOut = GeometryEngine.Instance.SimplifyAsFeature(geometryOut, true);

                ApplyGeometry(feature, (int) geometryOut.GeometryType, geometryOut);

                ReportProgress(cancelTracker);
            }

            protected virtual void ReportProgress(ICancelTracker cancelTracker)
            {
                _id++;
                // Reports on every hundredth feature, for example at 100 and 200; the total shows
                // 0 if TotalRows was never set.
                if (_id % ItemModulus == 0)
                {
                    cancelTracker?.SetMessage(string.Format(LogTitle, _id, _total));
                }
            }

            public string Description(long nextIndex)
            {
                return DoDescription(nextIndex);
            }

            protected virtual string DoDescription(long nextIndex)
            {
                return string.Format(LocalizableStrings.IndexItem, nextIndex);
            }

            /// <summary>
            /// Subclasses may override to supply another shape; returning null skips the feature.
            /// </summary>
            protected virtual Geometry GetGeometry(Feature feature)
            {
                return feature.GetShape();
            }
        }

        #endregion
    }
}
