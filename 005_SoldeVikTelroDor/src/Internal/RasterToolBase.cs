/*
 * Builds a raster dataset for the tool settings held in Tool, then lets a subclass process the
 * result. CreateDatasetAsync drives the flow: it checks for cancellation, calls ValidateInputAsync
 * when DatasetExistsAsync finds the output name already present, and then calls BuildRasterAsync.
 * BuildRasterAsync runs a geoprocessing step into a temporary folder, reads that output, and
 * copies it into the target datastore. Both lookups choose a datastore opener from
 * supportedFileTypes by format name and throw when none matches. Raster work runs inside
 * QueuedTask.Run, as ArcGIS Pro requires for ArcGIS.Core objects.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.Raster;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    internal abstract class RasterToolBase<T> where T : RasterDatasetInfo
    {
        /// <summary>
        /// Set once by the constructor; every step reads format, name and parameters from it
        /// through helper readers.
        /// </summary>
        protected readonly T Tool;

        /// <summary>
        /// Order matters: FirstOrDefault takes the first opener whose match succeeds, so an earlier
        /// entry wins when several accept the same format.
        /// </summary>
        private readonly IReadOnlyList<IDatastoreOpener> supportedFileTypes = new IDatastoreOpener[]
        {
            SelfHolder1562.Create(),
            SelfHolder1572.Create(),
            GridFormats.Create(),
            ExportFormats.Create(),
        };

        private IReadOnlyList<IDatastoreOpener> SupportedFileTypes => supportedFileTypes;

        protected RasterToolBase(T tool)
        {
            Tool = tool;
        }

        /// <summary>
        /// Called on the queued worker thread with the freshly created output. The raster is
        /// disposed right after this returns, so implementations must not keep it.
        /// </summary>
        protected abstract void ProcessRaster(Raster raster, ICancelTracker cancelTracker, IToolMessages messages);

        public virtual async Task<RasterDataset> CreateDatasetAsync(ICancelTracker cancelTracker, IToolMessages messages)
        {
            // Cancellation is checked only here, before any datastore or geoprocessing work
            // starts.
            CancelTrackerCheck.ThrowIfCancelled(cancelTracker);

            //remove an existing output dataset first
            if (await DatasetExistsAsync(cancelTracker))
                await ValidateInputAsync(cancelTracker);

            var outputRaster = await BuildRasterAsync(cancelTracker, messages);

            var datasetName = await QueuedTask.Run(() =>
            {
                var raster = RasterLoader.Load(outputRaster);
                ProcessRaster(raster, cancelTracker, messages);
                // The name is taken from outputRaster, not the disposed raster, so it stays valid
                // after disposal.
                RasterDisposer.Dispose(raster);
                return DatasetNamer.drge(outputRaster);
            });

            // Awaited outside the queued task, after the raster has been released.
            await LayerPathConverter.ConvertAsync(datasetName);

            return outputRaster;
        }

        protected virtual async Task<bool> DatasetExistsAsync(ICancelTracker cancelTracker)
        {
            var formatName = ToolFormatProvider.GetFormat(Tool);
            var datasetName = ToolDatasetNameProvider.GetDatasetName(Tool);

            // Matched against the same format name that BuildRasterAsync later uses, so both
            // resolve the same opener.
            var opener = SupportedFileTypes.FirstOrDefault(o => SelfHolder1612.Matches(o, formatName));
            if (opener == null)
                throw SingletonHolder2776.CreateArgumentException(StringResourceDecoder.Decrypt("", 62734), StringResourceDecoder.Decrypt("", 60701));

            var (datastore, _) = await DatastoreLookup.OpenAsync(opener, formatName);

            // TryOpenDataset returns false when the dataset is missing. The opened dataset itself
            // is discarded; only existence matters.
            return await QueuedTask.Run(() => datastore.TryOpenDataset<RasterDataset>(datasetName, out _));
        }

        protected virtual async Task ValidateInputAsync(ICancelTracker cancelTracker)
        {
            InstanceHolder13512.SetMessage(cancelTracker, ToolRequestProvider.Get());

            var values = Slot153.Combine(ToolFormatProvider.GetFormat(Tool), ToolDatasetNameProvider.GetDatasetName(Tool));
            // The third argument is passed as null.
            var result = await ToolRequestBuilder.Build(values, StringResourceDecoder.Decrypt("", 58411), null);

            FieldResultHandler.ThrowIfFailed(result, GeoprocessingHelpers.ToolNames.DeleteDomainTool);
        }

        protected virtual async Task<RasterDataset> BuildRasterAsync(ICancelTracker cancelTracker, IToolMessages messages)
        {
            InstanceHolder13512.SetMessage(cancelTracker, CancelTokenProvider.Get());

            var formatName = ToolFormatProvider.GetFormat(Tool);
            var outputName = ToolDatasetNameProvider.GetDatasetName(Tool);

            var opener = SupportedFileTypes.FirstOrDefault(o => SelfHolder1612.Matches(o, formatName));
            if (opener == null)
                throw SingletonHolder2776.CreateArgumentException(StringResourceDecoder.Decrypt("", 60900), StringResourceDecoder.Decrypt("", 62140));

            var (targetDatastore, _) = await DatastoreLookup.OpenAsync(opener, formatName);

            var folderPath = SharedHolder331.dcyd();
            // Only the file-name part of the temporary path is used, so the name carries no
            // directory.
            var datasetName = InstanceHolder4747.cuhw(System.IO.Path.GetFileName(Slot223.GetTempFileName()));

            var result = await GpToolArgsBuilder.ExecuteAsync(
                folderPath,
                datasetName,
                ToolParameterReader.Read(Tool),
                1L,
                ToolScaleReader.Read(Tool),
                ToolOptionReader.Read(Tool),
                null, null, null, null, null,
                null,
                GPExecuteToolFlags.None);

            // Throws when the geoprocessing result reports failure, so the steps below run only on
            // success.
            FieldResultHandler.ThrowIfFailed(result, GeoprocessingHelpers.ToolNames.ReadDomainTool);

            return await QueuedTask.Run(() =>
            {
                // Reopens the temporary folder as a raster file-system datastore to read what the
                // geoprocessing step wrote.
                var sourceDatastore = new FileSystemDatastore(new FileSystemConnectionPath(SingletonHolder0774.cnlt(folderPath), FileSystemDatastoreType.Raster));
                var raster = RasterLoader.Load(sourceDatastore.OpenDataset<RasterDataset>(datasetName));

                // Runs before the copy, so any changes made here end up in the created dataset.
                SetRasterProperties(raster, cancelTracker, messages);

                var storageDef = new RasterStorageDef();
                RasterStorageConfigurer.Configure(storageDef, 0);

                return RasterDatasetCreator.Create(raster, outputName, targetDatastore, ToolTypeNameReader.Read(ToolAccessor.Get(Tool)), storageDef);
            });
        }

        /// <summary>
        /// Default does nothing. Overrides run on the queued worker thread and see the temporary
        /// raster, not the final output.
        /// </summary>
        protected virtual void SetRasterProperties(Raster externalRaster, ICancelTracker cancelTracker, IToolMessages messages)
        {
        }
    }
}
