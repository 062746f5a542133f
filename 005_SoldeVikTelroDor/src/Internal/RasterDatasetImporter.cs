/*
 * Opens a raster, or one band of a raster, from a path. It splits the path into workspace and
 * dataset name, finds an opener for the workspace, and opens the raster inside QueuedTask.Run.
 * Most failures return null, while a raster that opens but is rejected by Accepts returns a failed
 * source with FormatIssue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.Raster;
using ArcGIS.Desktop.Framework.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class RasterDatasetImporter : DatasetLoader<RasterDataset>
    {
        /// <summary>
        /// Tried in order, and the first opener that claims the workspace is used.
        /// </summary>
        protected override IReadOnlyList<IDatastoreOpener> RequiredItems { get; }
            = new IDatastoreOpener[]
            {
                new GdbDatastoreOpener(),
                new FileGeodatabaseProvider(),
                new FileSystemDatastoreProbe(),
                new DirectoryDatastoreOpener()
            };

        private Regex bandPattern = new Regex("", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        public override async Task<IDataSource> ExecuteAsync(string path)
        {
            string bandName = null;
            (string workspace, string rasterName) = path.SplitDatasetPath();

            if (string.IsNullOrEmpty(workspace))
            {
                return null;
            }

            // When the last segment matches the band pattern, it is taken as the band name and the
            // workspace is split again. For "ws/raster/band" this gives workspace "ws", raster
            // "raster" and band "band".
            if (bandPattern.Match(rasterName).Success)
            {
                bandName = rasterName;
                (workspace, rasterName) = workspace.SplitDatasetPath();
            }

            if (string.IsNullOrEmpty(workspace))
            {
                return null;
            }

            IDatastoreOpener opener = RequiredItems?.FirstOrDefault(o => o.CanOpen(workspace));

            if (opener is null)
            {
                return null;
            }

            (Datastore datastore, FeatureDatasetDefinition _) = await opener.TryReopen(workspace);

            if (datastore is null)
            {
                return null;
            }

            // Dataset access runs inside QueuedTask.Run, and a failed open becomes null.
            RasterDataset rasterDataset = await QueuedTask.Run(() =>
                DatasetUtilities.TryOpenDataset<RasterDataset>(datastore, rasterName, out RasterDataset dataset) ? dataset : null);

            if (rasterDataset is null)
            {
                return null;
            }

            BasicRasterDataset basicRaster;

            if (string.IsNullOrEmpty(bandName))
            {
                basicRaster = rasterDataset;
            }
            else
            {
                // GetBand also runs inside QueuedTask.Run, and a null band ends the load with null
                // below.
                basicRaster = await QueuedTask.Run(() => rasterDataset.GetBand(bandName));
            }

            if (basicRaster is null)
            {
                return null;
            }

            // Accepts is checked against the whole raster dataset, not against the selected band.
            if (!await QueuedTask.Run(() => Accepts(rasterDataset)))
            {
                return FailedDataSource.Create(path, UpdateMode.FormatIssue);
            }

            return await QueuedTask.Run(() => new RasterDataSource(basicRaster, path));
        }
    }
}
