/*
 * Builds polygons from source features and writes them inside one edit operation. GeometryEditTask
 * opens a cursor over the source features, or only the selected ones, and gives it the buffer
 * distance. It runs the cursor in an edit callback. For a row cursor, the cursor creates a
 * processor that pairs first-value attribute accumulators with a GeometryBuffer. GeometryBuffer
 * cleans each incoming line or polygon and passes the collection to a polygon builder. It then
 * yields each built polygon, buffered by the distance when that distance is not zero.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Editing;

using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class ObjectIdSelectionCursor : TableQueryCursor
    {
        public double Tolerance { get; set; }

        public ObjectIdSelectionCursor ( FeatureSource source, bool selectedOnly
            , QueryFilter filter, FeatureClass featureClass, GroupingOptions grouping )
                : base( source, selectedOnly, filter, featureClass, grouping ) { }

        protected override LayerProcessorBase.RowProcessor CreateItem ( RowCursor rowCursor )
        {
            // Each index in Data.FieldIndexes gets its own first-value accumulator.
            var inAtts = Data.FieldIndexes
                .Select( CreateAccumulator )
                .ToList<FieldAccumulator>( );

            var source = (FeatureSource)Source;
            // The new LayerSource gets only the spatial reference of the feature source, and the
            // buffer's polygon builder uses it.
            var layerSource = new LayerSource( );
            layerSource.SpatialReference = source.SpatialReference;

            var buffer = new GeometryBuffer( Tolerance, layerSource );
            return new RowGeometryProcessor( this, buffer, inAtts );
        }

        private FirstValueAccumulator CreateAccumulator ( int fieldIndex )
        {
            // The second argument is the position of fieldIndex within Data.ObjectIds, or -1 when
            // it is absent; with ObjectIds [3, 7] and fieldIndex 7 it is 1.
            return new FirstValueAccumulator( fieldIndex
                , Data.ObjectIds.FindIndex( index => index == fieldIndex ) );
        }
    }

    internal sealed class GeometryEditTask : SpatialOperationBase<BufferOptions>
    {
        public GeometryEditTask ( BufferOptions a )
            : base( GeometryType.Polygon, a ) { }

        protected override async Task ProcessAsync ( SoldeVik.TelroDor.Core.ICancelTracker nic )
        {
            var featureClass = GetTargetFeatureClass( );
            var grouping = CreateGroupingOptions( true );

            var cursor = new ObjectIdSelectionCursor( Source.FeatureSource, Source.UseSelection
                , null, featureClass, grouping );
            // Set this before Execute, because CreateItem reads Tolerance when it builds each
            // GeometryBuffer.
            cursor.Tolerance = Source.Distance;

            EditOperation op = CreateEditOperation( "Face-Coverer2" );

            op.Callback( contex =>
            {
                // The feature class is invalidated both before and after the cursor writes, so its
                // changed content is refreshed on both sides of the run.
                contex.Invalidate( featureClass );
                cursor.Execute( nic, null );
                contex.Invalidate( featureClass );
            }, featureClass );

            await op.ExecuteAsync( ).EnsureSucceeded( true );
        }
    }

    internal sealed class GeometryBuffer : GeometryCollectionBase<Geometry>
    {
        private readonly PolygonBuilder2 builder;
        private readonly double distance;

        public GeometryBuffer ( double distance, LayerSource source )
        {
            builder = new PolygonBuilder2( );
            builder.SetSource( source );
            this.distance = distance;
        }

        public override void Add ( Geometry geometry )
        {
            var type = geometry.GeometryType;
            if ( type == GeometryType.Polyline || type == GeometryType.Polygon )
            {
                // Generalizing at the XY tolerance drops vertices closer than that tolerance, and
                // simplification runs only when the result is not already simple; other geometry
                // types pass through unchanged.
                geometry = GeometryEngine.Instance.Generalize( geometry
                    , geometry.SpatialReference.XYTolerance, true, false );

                if ( !GeometryEngine.Instance.IsSimpleAsFeature( geometry, false ) )
                    geometry = (Geometry)GeometryEngine.Instance.SimplifyAsFeature(geometry, true );
            }
            base.Add( geometry );
        }

        protected override GeometryType GeometryType => GeometryType.Polygon;

        protected override IEnumerable<Geometry> ApplyFilter ( IEnumerable<Geometry> geometries )
        {
            // If the builder cannot convert the collection, nothing is yielded.
            if ( !builder.ConvertGeometries( geometries ) )
                yield break;

            // With a zero distance, the builder polygons are yielded as they are until GetPolygon
            // returns null.
            if ( distance == 0d )
            {
                Polygon polygon;
                while ( ( polygon = builder.GetPolygon( ) ) != null )
                    yield return polygon;
                yield break;
            }

            Polygon part;
            while ( ( part = builder.GetPolygon( ) ) != null )
            {
                Geometry buffered = null;
                // If simplify or buffer throws, the error is swallowed and the part is yielded
                // unbuffered; that part is already simplified when only Buffer failed.
                try
                {
                    part = (Polygon)GeometryEngine.Instance.SimplifyAsFeature(part, true );
                    buffered = GeometryEngine.Instance.Buffer( part, distance );
                }
                catch
                {
                }
                yield return buffered ?? part;
            }
        }

        protected override void OnClear ( )
        {
            // The builder is disposed before the base collection clears.
            builder.Dispose( );
            base.OnClear( );
        }
    }

    internal sealed class BufferOptions : GroupingSettings
    {
        /// <summary>
        /// Used as both the cursor tolerance and the buffer distance; zero means no buffering.
        /// </summary>
        public double Distance { get; set; }

        public BufferOptions ( ) { }
    }
}
