/*
 * Represents a tool's output parameter whose user-entered path is resolved into a datastore path
 * and a dataset name, with ".kml" as the wanted extension. OpenAsync resolves the path on the
 * ArcGIS Pro worker thread and passes the resulting path to DatasetWriter. It then stores
 * TargetPath and DatasetName and raises a change notification. IDatasetSource exposes TargetPath
 * and the extension, and DescribeAsync and IsCompatible report and test the table dataset type.
 */
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using System;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class OutputFileParameter2 : ToolParameter2, IDatasetSource, IParameter, IParameterEvents, IDisposable
    {
        private string targetPath;
        private string datasetName;
        private readonly string toolId;
        /// <summary>
        /// Fixed extension read by OpenAsync when adjusting the dataset name, and exposed through
        /// IDatasetSource.Extension.
        /// </summary>
        private readonly string desiredExtension = ".kml";

        public OutputFileParameter2(string displayName, string parameterName, ParameterType parameterType = ParameterType.Required) 
            : base(displayName, parameterName, parameterType, ParameterDirection.Output)
        {
            // Created once per instance and never reassigned.
            toolId = IdentifierFactory.Create();
        }

        protected string DesiredExtension
        {
            get { return desiredExtension; }
        }

        public override Task SetAsText(string path)
        {
            return TextSetter.SetAsText(this, path);
        }

        public string DisplayName2
        {
            get { return DescriptionProvider.GetDescription(this); }
        }

        public async Task OpenAsync(string path)
        {
            // Null is treated as empty, so resolution is skipped, and TargetPath and DatasetName
            // are both set to empty strings.
            if (path == null)
            {
                path = string.Empty;
            }
            string datastorePath = string.Empty;
            string resolvedName = string.Empty;
            if (!string.IsNullOrEmpty(path))
            {
                // ArcGIS Pro core data calls must run on QueuedTask; the lambda fills the captured
                // locals that are read after the await.
                await QueuedTask.Run(() =>
                {
                    var (found, datastore, _, name) = DatasetUtilities.ResolveDatasetSource(path, null);
                    // When resolution fails, path stays as entered, and datastorePath and
                    // resolvedName stay empty.
                    if (!found)
                        return;

                    string ownerName = DesiredExtension;
                    if (datastore is FileSystemDatastore)
                    {
                        if (!SingletonHolder1029.Matches(Slot271.GetValue(path), ownerName))
                            name = Slot224.Append(name, ownerName);
                    }
                    else
                        name = InstanceHolder6.Prepend(name, SingletonHolder1515.Concat("main.", ownerName));

                    path = Slot153.Combine(InstanceHolder07612.Resolve(PathSplitter.Split(path)), name);
                    // A found source with a null datastore yields a null TargetPath, unlike the
                    // empty value left by a failed lookup.
                    datastorePath = datastore != null ? DatasetUtilities.GetDatastorePath(datastore) : null;
                    resolvedName = name;
                });
            }
            // The path is written before the properties are set and the notification is raised, so
            // listeners see the final values.
            DatasetWriter.Write(this, path);
            TargetPath = datastorePath;
            DatasetName = resolvedName;
            ChangeNotifier2.Notify(this, PropertyNames2.DatasetProperties.Caption);
            // When the path is empty nothing above awaited, so this keeps the method's completion
            // asynchronous.
            await Task.Yield();
        }

        public string TargetPath
        {
            get { return targetPath; }
            private set { targetPath = value; }
        }

        public string DatasetName
        {
            get { return datasetName; }
            private set { datasetName = value; }
        }

        public string ToolId
        {
            get { return toolId; }
        }

        string IDatasetSource.SourcePath => TargetPath;

        string IDatasetSource.Extension => DesiredExtension;

        public Task<DataSourceDescriptor> DescribeAsync()
        {
            var ds = DataSourceDescriptorFactory.Create();
            InstanceHolder7.SetDatasetType(ds, XtDatasetType.Table);
            return Task.FromResult(ds);
        }

        public bool IsCompatible(DataSourceDescriptor dsT)
        {
            // Any descriptor is accepted in the output direction; otherwise the Table flag must be
            // among its type bits.
            if (InstanceHolder1.GetDirection(this) == ParameterDirection.Output)
            {
                return true;
            }

            return (InstanceHolder2.GetDatasetType(dsT) & XtDatasetType.Table) != 0;
        }
    }
}
