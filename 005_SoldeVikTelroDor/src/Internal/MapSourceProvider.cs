/*
 * Checks whether the active map view's selection can act as a data source, reports its path as a
 * name, and passes a chosen path to SourceLoader. ValidateAsync accepts one connected layer of a
 * listed kind or with a raster, mosaic or network dataset connection, or one connected standalone
 * table. GetNameAsync and ValidateAsync run their ArcGIS calls through QueuedTask.Run.
 */
using System;
using System.Threading.Tasks;

using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Core;
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class MapSourceProvider : MapViewTracker
    {
        public MapSourceProvider()
        {
        }

        /// <summary>
        /// The result is true only when exactly one of hasLayer and hasTable holds; for example, a
        /// valid feature layer plus a valid table gives true ^ true, which is false.
        /// </summary>
        protected override async Task<bool> ValidateAsync()
        {
            MapView v = MapView.Active;

            if (v == null)
                return false;

            var layers = v.GetSelectedLayers();
            bool hasLayer = false;

            if (layers.Count == 1)
            {
                var layer = layers[0];

                hasLayer = layer.ConnectionStatus == ConnectionStatus.Connected &&
                    (layer is BasicFeatureLayer || layer is BasicRasterLayer || layer is MosaicLayer || layer is KMLLayer);

                // When a selected layer is not of a listed kind, its data connection's dataset
                // type can still qualify it; connections of any other class leave datasetType
                // null, which matches none of the three types.
                if (!hasLayer)
                {
                    CIMDataConnection connection =
                    await QueuedTask.Run(() => layer.GetDataConnection());

                    esriDatasetType? datasetType = null;
                    if (connection is CIMStandardDataConnection std)
                    {
                        datasetType = std.DatasetType;
                    }
                    else if (connection is CIMFeatureDatasetDataConnection fds)
                    {
                        datasetType = fds.DatasetType;
                    }

                    hasLayer = datasetType == esriDatasetType.esriDTRasterDataset
                        || datasetType == esriDatasetType.esriDTMosaicDataset
                        || datasetType == esriDatasetType.esriDTNetworkDataset;
                }
            }

            var standaloneTables = v.GetSelectedStandaloneTables();
            bool hasTable = standaloneTables.Count == 1 && standaloneTables[0].ConnectionStatus == ConnectionStatus.Connected;

            return hasLayer ^ hasTable;
        }

        public override async Task<string> GetNameAsync()
        {
            MapView v = MapView.Active;

            MapMember member = v == null ? null : v.GetSelectedMapMember();

            if (member == null)
                return null;

            // GetPath runs on the QueuedTask worker thread.
            string name = await QueuedTask.Run(() => member?.GetPath());

            if (string.IsNullOrWhiteSpace(name))
                return null;

            // A trailing separator is removed, so "folder\" becomes "folder".
            return System.IO.Path.TrimEndingDirectorySeparator(name);
        }

        public override Task LoadAsync(string path)
        {
            // Loading finishes before the already-completed task is returned.
            SourceLoader.Load(path);
            return Task.CompletedTask;
        }
    }
}
