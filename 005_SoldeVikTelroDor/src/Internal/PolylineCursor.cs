/*
 * Turns each source feature's shape into zero or more polylines with a PolygonToPolylineConverter,
 * and emits one output feature per polyline. Each one copies the source row's attributes through
 * FillAttributes.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using System;
using System.Collections.Generic;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class PolylineCursor : FeatureQueryBase
    {
        private readonly PolygonToPolylineConverter _converter;

        public PolylineCursor(FeatureSource source, bool useSelection, QueryFilter filter, PolygonToPolylineConverter converter) : base(source, useSelection, filter)
        {
            _converter = converter;
        }

        protected override LayerProcessorBase.RowProcessor CreateItem(RowCursor cursor)
        {
            return new PolylineRowEnumerator(this, _converter);
        }

        private sealed class PolylineRowEnumerator : FeatureQueryBase.RowProcessor
        {
            private readonly PolylineCursor _owner;

            private readonly PolygonToPolylineConverter _converter;

            private IEnumerator<Polyline> _polylines;

            public PolylineRowEnumerator(PolylineCursor owner, PolygonToPolylineConverter converter) : base(owner)
            {
                _owner = owner;
                _converter = converter;
            }

            /// <summary>
            /// The converter may return several polylines for one shape. Its enumerator is kept so
            /// ShouldProcessRow can hand them out one at a time.
            /// </summary>
            protected override void PreProcessRow(Row row, ICancelTracker cancelTracker)
            {
                Geometry shape = ((Feature)row).GetShape();
                _polylines = _converter.ProjectPolygons(shape).GetEnumerator();
            }

            /// <summary>
            /// Returns false once the current row's polylines are used up. Until then, each call
            /// sets one polyline as the output shape and copies the source attributes.
            /// </summary>
            protected override bool ShouldProcessRow(Row row, ICancelTracker cancelTracker)
            {
                if (!_polylines.MoveNext())
                {
                    return false;
                }
                SetShape(_polylines.Current);
                FillAttributes(_owner.ObjectIds, row);
                return true;
            }

            protected override void PostProcessRow(Row row, ICancelTracker cancelTracker)
            {
            }
        }
    }
}
