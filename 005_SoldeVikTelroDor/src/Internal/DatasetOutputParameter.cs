/*
 * Handles an output raster dataset parameter. When text is set on it, it may rewrite the path's
 * extension to suit the chosen raster type. It then resolves the path on a queued task to a
 * datastore and dataset name, and stores the value, the datastore's local path and the name.
 * SetAsText sends every text entry through OpenAsync, which runs UpdateExtension before the
 * lookup. DescribeAsync always reports a raster-dataset descriptor, and IsCompatible accepts every
 * item.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.Raster;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Parameters;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class DatasetOutputParameter : ToolParameter2, IDatasetSource, IParameter, IParameterEvents, IDisposable
    {
        /// <summary>
        /// Supplies the raster type whose file suffix is the default extension; when null, no
        /// extension is ever applied and DefaultExtension is null.
        /// </summary>
        private readonly IRasterSource _galleryItem;
        private string _path;
        private string _datasetName;
        public DatasetOutputParameter(string name, string caption, IRasterSource galleryItem, ParameterType type = ParameterType.Required)
            : base(name, caption, type, ParameterDirection.Output)
        {
            _galleryItem = galleryItem;
        }
        public string ResolvedPath { get => _path; private set => _path = value; }
        public string Text => this.ValueAsText;
        /// <summary>
        /// Example: with current value "C:\a\out.tif" and path "C:\a\out", the stripped value
        /// equals the path, so UpdateExtension is skipped and "C:\a\out" is stored as typed.
        /// </summary>
        public async Task OpenAsync(string path)
        {
            var datastorePath = string.Empty;
            var datasetName = string.Empty;
            var currentValue = this.ValueAsText;

            // The extension is only updated when the path differs from the current value by more than its extension
            if (string.IsNullOrWhiteSpace(currentValue)
                || string.Compare(Path.ChangeExtension(currentValue, null), path, StringComparison.OrdinalIgnoreCase) != 0)
                path = await UpdateExtension(path);

            // If the lookup fails, datastorePath and datasetName stay empty, yet the path is still
            // stored as the value below.
            await QueuedTask.Run(() =>
            {
                //Acquire the datastore of the chosen path
                if (!DatasetUtilities.TryGetDatasetSource(path, out Datastore datastore, out var datasetDefinition, out var name))
                    return;

                datastorePath = datastore.GetPath().LocalPath;
                datasetName = name;
            });
            this.ValueAsText = path;
            ResolvedPath = datastorePath;
            // The name returned by the lookup may be null, so it is stored as empty instead.
            DatasetName = datasetName ?? string.Empty;
        }
        /// <summary>
        /// Returns the path unchanged on an empty path, a non-output direction, a failed lookup, a
        /// datastore that is not file-system based, an extension that is already a raster one, a
        /// null gallery item or any exception.
        /// </summary>
        private async Task<string> UpdateExtension(string path)
        {
            try
            {
                if (string.IsNullOrEmpty(path))
                    return path;
                if (Direction != ParameterDirection.Output)
                    return path;

                Datastore datastore = null;
                var opened = await QueuedTask.Run(() => DatasetUtilities.TryGetDatasetSource(path, out datastore, out _, out _));
                if (!opened)
                    return path;
                if (!(datastore is FileSystemDatastore))
                    return path;

                // Collects the file extensions of all raster types
                var extensions = Enum.GetValues(typeof(RasterType)).Cast<RasterType>()
                    .Select(rasterType => RasterExtensions.GetFileSuffix(rasterType))
                    .Where(extension => !string.IsNullOrWhiteSpace(extension))
                    .Distinct();
                // Path.GetExtension keeps the leading dot, and string.Equals below compares
                // ordinally and case-sensitively.
                var pathExtension = Path.GetExtension(path);

                // A path that already carries a raster extension is kept as it is
                if (extensions.Any() && extensions.Any(extension => string.Equals(pathExtension, extension)))
                    return path;

                if (_galleryItem == null)
                    return path;

                // Otherwise the extension of the selected raster type is applied
                var fileExtension = RasterExtensions.GetFileSuffix(_galleryItem.RasterType);
                // An empty or blank suffix becomes null, so Path.ChangeExtension strips the
                // extension rather than leaving a trailing dot, e.g. "out.dat" becomes "out".
                if (string.IsNullOrWhiteSpace(fileExtension))
                    fileExtension = null;
                return Path.ChangeExtension(path, fileExtension);
            }
            catch
            {
                return path;
            }
        }
        public string DatasetName
        {
            get => _datasetName;
            set => _datasetName = value;
        }
        public string DefaultExtension => _galleryItem == null ? null : RasterExtensions.GetFileSuffix(_galleryItem.RasterType);
        string IDatasetSource.SourcePath => ResolvedPath;
        string IDatasetSource.Extension => DefaultExtension;
        /// <summary>
        /// Completes synchronously with a fresh descriptor typed as a raster dataset.
        /// </summary>
        public Task<DataSourceDescriptor> DescribeAsync()
        {
            var filter = new DataSourceDescriptor();
            filter.Type = XtDatasetType.RasterDataset;
            return Task.FromResult(filter);
        }
        public bool IsCompatible(DataSourceDescriptor folderItem) => true;
        public override Task SetAsText(string value)
        {
            return OpenAsync(value);
        }
    }
}
