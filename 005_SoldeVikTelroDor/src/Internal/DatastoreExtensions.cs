/*
 * Extension methods on IDataSource that choose a path by testing the source against a fixed series
 * of types, then pass it to helper calls to get its datastore, geometry type or extent. When no
 * type matches, each method returns a fallback (null or Unknown), so callers must handle those
 * results.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Editing;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Core.Events;
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Editing.Events;
using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class DatastoreExtensions
    {
        /// <summary>
        /// The checks run in order and the first matching type wins, so a source that implements
        /// both IRowSource2 and IFeatureSource takes the row-source path. A null source, or one
        /// matching none of the types, yields null.
        /// </summary>
        internal static Datastore GetDatastore(this IDataSource featurelayer)
        {
            // Get Datastore from the data source
            if (featurelayer is IRowSource2 rowSource)
                return DatasetMetadataSource.GetDatastore(
                    MapTableResolver.drqy(
                        DisplayTableHelper.drig(
                            EnvelopeExtractor.Unwrap<IDisplayTable>(FeatureSourceResolver.GetLayer(rowSource)))));
            if (featurelayer is IFeatureSource featureSource)
                return DatasetMetadataSource.GetDatastore(
                    InstanceHolder06612.dtbi(
                        EnvelopeExtractor.Unwrap<MapMember>(EntryModelProvider.GetLayer(featureSource))));
            if (featurelayer is DatasetDataSource datasetSource)
                return DatasetMetadataSource.GetDatastore(SelfHolder3702.GetDataset(datasetSource));
            if (featurelayer is DatastoreSource datastoreSource)
                return DatasetResolver.GetDatastore(datastoreSource);
            return null;
        }
        internal static SoldeVik.TelroDor.Objects.Geometry.GeometryType
            GetGeometryType(this IDataSource featurelayer)
        {
            // Only sources that implement IGeometryDataSource have a geometry type; anything else,
            // including null, reports Unknown.
            if (!(featurelayer is IGeometryDataSource b)) return SoldeVik.TelroDor.Objects.Geometry.GeometryType.Unknown;
            return SingletonHolder4089.GetGeometryType(b);
        }
        internal static async Task<IEnvelope> LoadDataAsync(
            this IDataSource featurelayer,
            bool selectedOnly)
        {
            // Case order matters: FeatureSource2 and RasterSource are tested before the broader
            // ISpatialDataSource case, so a source matching several types is handled by the
            // earliest case. A null source falls through to default.
            switch (featurelayer)
            {
                case FeatureSource2 annotationfeaturelayer:
                    bool loaded = await AwaitableFactory.LoadAsync(annotationfeaturelayer);
                    // The selected-only filter is requested only when loading reported success;
                    // for example, loaded false with selectedOnly true passes false.
                    return await TaskCombiner.GetExtentAsync(annotationfeaturelayer, loaded & selectedOnly);
                case RasterSource dimensionlayer:
                    return await ProjectItemWrapper.GetExtentAsync(dimensionlayer);
                case ISpatialDataSource gdblayer:
                    return FileItemWrapper.GetExtent(gdblayer);
                default:
                    return null;
            }
        }
    }
}
