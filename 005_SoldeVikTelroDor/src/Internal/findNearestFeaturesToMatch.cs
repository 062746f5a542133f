/*
 * Samples raster band values at the locations of point features and writes them into fields of the
 * target feature class. SamplingTool.PrepareAsync adds a Double field for each band field name the
 * class lacks, then stores each band's field index in its Position. FinalizeAsync wraps a
 * PointSamplingOperation in an edit operation. That operation's PointSampler projects each point
 * into each raster's spatial reference, converts it to a pixel, and copies the pixel values into
 * the fields. Sampling depends on the Position values that PrepareAsync sets.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Editing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal {
    /// <summary>
    /// Passes the band sets to each processor it creates; the feature source and the selected-only
    /// flag go to the base operation.
    /// </summary>
    internal sealed class PointSamplingOperation : FeatureOperation {
        private readonly IReadOnlyList<RasterBandSet> rasterBandSets;

        public PointSamplingOperation( FeatureSource featureSource, bool selectedOnly, IReadOnlyList<RasterBandSet> bandSets )
            : base( featureSource, selectedOnly ) {
            rasterBandSets = bandSets;
        }

        protected override FeatureOperation.FeatureProcessor CreateProcessor( ICancelTracker cancelTracker ) {
            return new PointSampler( this, rasterBandSets );
        }

        private sealed class PointSampler : FeatureOperation.FeatureProcessor {
            private readonly IReadOnlyList<RasterBandSet> rasterBandSets;

            public PointSampler( FeatureOperation operation, IReadOnlyList<RasterBandSet> bandSets )
                : base( operation ) {
                rasterBandSets = bandSets;
            }

            /// <summary>
            /// Features whose geometry is not a MapPoint are returned without being stored.
            /// </summary>
            protected override void ApplyGeometry( Feature feature, int index, Geometry geometry ) {
                MapPoint point = geometry as MapPoint;
                if( point == null ) {
                    return;
                }

                foreach( RasterBandSet bandSet in rasterBandSets ) {
                    ArcGIS.Core.Data.Raster.Raster raster = bandSet.SourceRaster;
                    SpatialReference spatialReference = raster.GetSpatialReference();
                    // Each band set projects the point separately because each raster may use a
                    // different spatial reference; the resulting column and row are then shared by
                    // all of that raster's bands.
                    MapPoint projected = (MapPoint)GeometryEngine.Instance.Project( point, spatialReference );
                    var (column, row) = raster.MapToPixel( projected.X, projected.Y );

                    foreach( RasterBand2 band in bandSet.Bands ) {
                        int fieldIndex = band.Position;
                        // A negative Position means FindField did not find the band's field, so
                        // the band is skipped instead of being written to an invalid index.
                        if( fieldIndex < 0 ) {
                            continue;
                        }

                        object value = raster.GetPixelValue( band.Index, column, row );
                        // When no pixel value is returned, the field keeps its current value.
                        if( value == null ) {
                            continue;
                        }

                        feature[fieldIndex] = value;
                    }
                }
                // Stored once per point, after every band set has been applied.
                feature.Store();
            }

        }

    }

    /// <summary>
    /// Combines the raster band sets with the feature source and selection settings that
    /// SamplingTool reads.
    /// </summary>
    internal sealed class SamplingParameters : SelectionSourceBase {
        private IReadOnlyList<RasterBandSet> inputs;

        public IReadOnlyList<RasterBandSet> Inputs {
            get {
                return inputs;
            }
            set {
                inputs = value;
            }
        }

    }

    internal sealed class SamplingTool : FeatureClassTaskBase<SamplingParameters> {
        public SamplingTool( SamplingParameters parameters )
            : base( parameters ) {
        }

        protected override async Task FinalizeAsync( ICancelTracker cancelTracker ) {
            FeatureSource featureSource = source.FeatureSource;
            bool selectedOnly = source.UseSelection;
            IReadOnlyList<RasterBandSet> inputs = source.Inputs;
            PointSamplingOperation sampler = new PointSamplingOperation( featureSource, selectedOnly, inputs );
            FeatureClass featureClass = TargetFeatureClass;
            EditOperation operation = CreateEditOperation( StringResourceDecoder.Decrypt( "", 61285 ) );
            // The feature class is invalidated before and after sampling so that the edits made
            // inside the callback are registered with the edit operation.
            operation.Callback( context => {
                context.Invalidate( featureClass );
                sampler.Execute( cancelTracker, null );
                context.Invalidate( featureClass );
            }, featureClass );
            await operation.ExecuteAsync().EnsureSucceeded( true );
        }

        protected override async Task PrepareAsync( ICancelTracker cancelTracker ) {
            FeatureClass featureClass = TargetFeatureClass;
            IReadOnlyList<RasterBandSet> inputs = source.Inputs;
            // Band field names that are empty or already exist in the class are dropped; each
            // remaining name becomes a new Double field.
            GeoprocessingHelpers.FieldDefinition[] fields = inputs
                .SelectMany( bandSet => bandSet.Bands )
                .Select( band => band.FieldName )
                .Where( name => !string.IsNullOrEmpty( name ) && featureClass.GetDefinition().FindField( name ) < 0 )
                .Select( name => new GeoprocessingHelpers.FieldDefinition( name, FieldType.Double, null ) )
                .ToArray();
            // The Add Fields tool runs only when at least one field is missing.
            if( fields.Length != 0 ) {
                IGPResult result = await GeoprocessingHelpers.AddFields( featureClass, null, fields );
                GeoprocessingHelpers.CheckResult( result, GeoprocessingHelpers.ToolNames.AddFields );
            }

            // The definition is read again after Add Fields so that new fields get their real
            // indices; bands whose field is not found get a negative Position, which the sampler
            // skips.
            foreach( RasterBand2 band in inputs.SelectMany( bandSet => bandSet.Bands ) ) {
                band.Position = featureClass.GetDefinition().FindField( band.FieldName );
            }
        }

    }

}
