/*
 * Fills attributes of selected features in place. The abstract InplaceCalculator reads rows
 * through the selection cursor over the layer's source table, and in PrepareExecution it asks a
 * subclass for an AttributeCalculator. MakeOperator wraps that calculator in an Updater, which
 * hands each row to ProcessFeature and then stores the row. ProcessFeature projects the shape to
 * SpatialReference when one is set, simplifies it, passes it with the OID to the subclass's
 * DoOperate and updates the progress label every hundred features. SpatialReference is read once,
 * when a calculator is built, so it must be set before PrepareExecution runs.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Tools.DataConverters;

namespace SoldeVik.TelroDor.Tools.AddXYZ {
    public abstract class InplaceCalculator : SelectionInputCursorCreator {
        protected InplaceCalculator.AttributeCalculator _attributeCalculator;
        
        /// <summary>
        /// The base always receives true and null here. Only the selection flag comes from the
        /// caller, and the source schema is hidden.
        /// </summary>
        protected InplaceCalculator(IDisplayTable table, bool useSelection) : 
                base(table, true, null) {
            this.UseSelection = useSelection;
            this.ShowSourceSchema = false;
        }

        /// <summary>
        /// Returns null in two cases: when the display table has no table, and when its source
        /// table is not a feature class, since the as cast then yields null.
        /// </summary>
        public FeatureClass FeatureClass {
            get {
                Table table = base._table.GetTable();
                if ((table == null)) {
                    return null;
                }
                else {
                    return (table.getSourceTable() as ArcGIS.Core.Data.FeatureClass);
                }
            }
        }
        private SpatialReference _spatialReference;
        public SpatialReference SpatialReference {
            get {
                return _spatialReference;
            }
            set {
                _spatialReference = value;
            }
        }
        
        /// <summary>
        /// A null or empty name gives -1 without asking the base. Any other name is looked up by
        /// FindField.
        /// </summary>
        public int GetFieldIndex(string name) {
            if (string.IsNullOrEmpty(name)) {
                return -1;
            }
            else {
                return base.FindField(name);
            }
        }
        
        protected override void PrepareExecution(ICancelTracker tracker) {
            this._attributeCalculator = this.MakeAttributeCalculator(tracker);
        }
        
        protected abstract InplaceCalculator.AttributeCalculator MakeAttributeCalculator(SoldeVik.TelroDor.Core.ICancelTracker trackCancel);
        
        protected override ArcGIS.Core.Data.Dataset GetOutputDataset() {
            Table table = base._table.GetTable();
            if ((table == null)) {
                return null;
            }
            return table.getSourceTable();
        }
        
        protected override ArcGIS.Core.Data.RowCursor CreateInputCursor(ICancelTracker tracker, out int count) {
            return this.SelectionCursor(tracker, out count);
        }

        /// <summary>
        /// Passes the calculator as the field holds it at this moment, so PrepareExecution must
        /// already have filled it. Every Updater made here shares that one calculator and its
        /// counters.
        /// </summary>
        protected override ArcGISCursorHelper.Operator MakeOperator(ArcGIS.Core.Data.RowCursor inputCursor) {
            return new InplaceCalculator.Updater(_attributeCalculator);
        }
        
        public class Updater : ArcGISCursorHelper.Operator {
            private const int UPDATE_BLOCK_SIZE = 100;
            private long _counter;
            protected SoldeVik.TelroDor.Core.ICancelTracker _trackCancelHelper;
            private readonly InplaceCalculator.AttributeCalculator _attributeCalculator;

            public Updater(InplaceCalculator.AttributeCalculator attributeCalculator) {
                _attributeCalculator = attributeCalculator;
            }

            /// <summary>
            /// The cast throws if the row is not a Feature. Store runs for every row, even when
            /// ProcessFeature skipped the row because it has no geometry.
            /// </summary>
            protected override void DoOperate(ArcGIS.Core.Data.Row row, ICancelTracker tracker) {
                _trackCancelHelper = tracker;
                _attributeCalculator.ProcessFeature(((ArcGIS.Core.Data.Feature)(row)), tracker);
                row.Store();
            }
            
            /// <summary>
            /// Records the count on the calculator before building the text, so the calculator
            /// holds the total.
            /// </summary>
            protected override string DoDescription(long count) {
                _attributeCalculator.TotalCount = count;
                return this._attributeCalculator.Description(count);
            }
        }
        
        public abstract class AttributeCalculator {
            private const int UPDATE_BLOCK_SIZE = 100;
            private long _count;
            private long _counter;
            private readonly ArcGIS.Core.Geometry.SpatialReference _sr;
            
            protected AttributeCalculator(InplaceCalculator inplaceCalculator) {
                this._sr = inplaceCalculator.SpatialReference;
            }

            /// <summary>
            /// Only the first nonzero value sticks: setting 250 and then 300 leaves 250. A 0 leaves
            /// the field open for a later value.
            /// </summary>
            public long TotalCount {
                set {
                    if ((this._count == 0)) {
                        this._count = value;
                    }
                }
            }
            
            /// <summary>
            /// The text is formatted with the running counter as {0} and the total as {1}. The
            /// default text has no placeholders, so it shows no numbers.
            /// </summary>
            protected virtual string ProgressMessage {
                get {
                    return "Calculating...";
                }
            }
            /// <summary>
            /// Features without a geometry are neither passed to DoOperate nor counted for
            /// progress. Projection runs before simplification, so the shape is simplified in the
            /// target reference.
            /// </summary>
            public void ProcessFeature(ArcGIS.Core.Data.Feature feature, SoldeVik.TelroDor.Core.ICancelTracker tracker) {
                ArcGIS.Core.Geometry.Geometry geometry = this.GetGeometry(feature);
                if ((geometry != null)) {
                    ArcGIS.Core.Geometry.Geometry geometry1 = geometry;
                    if ((this._sr != null)) {
                        geometry1 = GeometryEngine.Instance.Project(geometry1, _sr);
                    }
                    geometry1 = GeometryEngine.Instance.SimplifyAsFeature(geometry1, true);
                    this.DoOperate(feature, (int)RowHelper.GetOID(feature), geometry1);
                    this.UpdateProgressState(tracker);
                }
            }

            protected abstract void DoOperate(ArcGIS.Core.Data.Feature feature, int oid, ArcGIS.Core.Geometry.Geometry geometry);

            /// <summary>
            /// Counts each processed feature and sets the label only on every hundredth: with 250
            /// features the label changes at 100 and at 200.
            /// </summary>
            protected virtual void UpdateProgressState(SoldeVik.TelroDor.Core.ICancelTracker tracker) {
                if (((++_counter % UPDATE_BLOCK_SIZE) == 0)) {
                    tracker.XToolsCancelableProgressor.
                        SetProgressorLabel(string.Format(ProgressMessage, _counter, _count));
                }
            }
            
            public string Description(long count) {
                return DoDescription(count);
            }
            
            /// <summary>
            /// Reports the count it is given, whatever the subclass wrote for each feature.
            /// </summary>
            protected virtual string DoDescription(long count) {
                return string.Format("Created {0} X, Y ,Z  values", count);
            }
            
            /// <summary>
            /// Subclasses can override this to supply a different shape. Returning null makes
            /// ProcessFeature skip the feature.
            /// </summary>
            protected virtual ArcGIS.Core.Geometry.Geometry GetGeometry(ArcGIS.Core.Data.Feature feature) {
                return FeatureHelper.GetGeometry(feature);
            }
        }
    }
}
