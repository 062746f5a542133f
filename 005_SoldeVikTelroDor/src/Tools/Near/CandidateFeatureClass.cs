/*
 * Wraps a layer's feature class so that every query returns geometry in one target spatial
 * reference and can be limited to the layer's selection. The constructor records the data source
 * path, the object ID field name, the selection and whether the layer's own spatial reference
 * differs from the target. Search is the single query path. GetFeature and GetIntersectedFeatures
 * build their filters and pass them through Search, so both follow the same selection and
 * projection rules.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Tools.Near
{
    public class CandidateFeatureClass
    {
        private readonly Selection _selection;
        private readonly int _selectionCount;
        private readonly SpatialReference _targetSpatialReference;
        private readonly string _uid;
        private readonly FeatureClass _valueFeatureClass;
        private readonly string _dataSourcePath;
        private readonly bool _isInput;
        private readonly bool _needsProjection;

        public CandidateFeatureClass(BasicFeatureLayer featureLayer, bool useSelection, bool isInput, SpatialReference targetSpatialReference)
        {
            this._dataSourcePath = featureLayer.GetTable()?.GetPath()?.LocalPath;
            this._valueFeatureClass = featureLayer.GetTable() as FeatureClass;
            this._uid = this.FeatureClass.GetDefinition().GetObjectIDField();
            if (useSelection)
            {
                this._selection = featureLayer.GetSelection();
                // The selection count is read once here, so later selection changes on the layer
                // do not alter which rows Search uses. When useSelection is false the count stays
                // 0.
                this._selectionCount = featureLayer.SelectionCount;
            }
            this._targetSpatialReference = targetSpatialReference;
            SpatialReference localSpatialReference = featureLayer.GetSpatialReference();
            this._needsProjection = !SpatialReference.AreEqual(localSpatialReference, targetSpatialReference, false);

            this._isInput = isInput;
        }

        public FeatureClass FeatureClass => this._valueFeatureClass;

        public string DataSourcePath => this._dataSourcePath;

        public bool IsInput => this._isInput;

        public bool NeedsProjection => this._needsProjection;

        public RowCursor Search(QueryFilter filter)
        {
            // The caller's filter object is changed in place: its output spatial reference is
            // overwritten with the target.
            filter = filter ?? new QueryFilter();
            filter.OutputSpatialReference = this._targetSpatialReference;

            // A count of 0 searches the whole feature class. That happens when no selection was
            // requested and also when the selection was empty.
            if (this._selectionCount > 0)
            {
                // Passing true asks for a recycling cursor, so each row object is reused by the
                // next MoveNext.
                return this._selection.Search(filter, true);
            }
            return this.FeatureClass.Search(filter, true);
        }

        public Feature GetFeature(long fid)
        {
            QueryFilter filter = new QueryFilter();
            filter.ObjectIDs = new long[] { fid };
            using (RowCursor cursor = this.Search(filter))
            {
                cursor.MoveNext();
                return cursor.Current as Feature;
            }
        }

        public IEnumerable<long> GetIntersectedFeatures(Geometry geometry)
        {
            // Only the object ID field is fetched. The iterator opens the cursor when enumeration
            // starts and disposes it when enumeration ends or is abandoned.
            using (RowCursor cursor = this.Search(new SpatialQueryFilter()
            {
                FilterGeometry = geometry,
                SpatialRelationship = SpatialRelationship.Intersects,
                SearchOrder = SearchOrder.Spatial,
                SubFields = this._uid,
            }))
            {
                while (cursor.MoveNext())
                {
                    yield return cursor.Current.GetObjectID();
                }
            }
        }
    }
}
