/*
 * An output dataset parameter that turns a typed path into a stored value plus a workspace name,
 * folder name and dataset name, adjusting the name with an extension chosen by HasGeometry.
 * OpenAsync, which SetAsText also uses, resolves the path through
 * DatasetUtilities.ResolveDatasetSource inside a delegate run by SingletonHolder3035.codd. It
 * records whether the datastore is a FileSystemDatastore, writes the value and the three name
 * properties, and raises a caption change. IsAutoNamed later reuses that recorded flag to extend
 * the current text. DescribeAsync copies type details from a sibling host parameter, and
 * LoadDatastoreAsync reopens the datastore from the stored text.
 */
namespace SoldeVik.TelroDor.Internal;

using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using System;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Parameters;

public sealed class DatasetParameter :
    ToolParameter2,
    IDatasetSource,
    IParameter,
    IParameterEvents,
    IDisposable
{
    /// <summary>
    /// Set only when OpenAsync resolves a path. While it is false, changing IsAutoNamed only stores
    /// the flag and leaves the text alone.
    /// </summary>
    private bool isFileSystemDatastore;
    private bool isAutoNamed;
    private string workspaceName;
    private string datasetFolder;
    private string datasetName;
    private readonly string baseName;

    public DatasetParameter(string name, string caption)
        : base(name, caption, SoldeVik.TelroDor.Parameters.ParameterType.Required, SoldeVik.TelroDor.Parameters.ParameterDirection.Output)
    {
    }

    /// <summary>
    /// Whether the output holds geometry: a file-system output is then a shapefile, else a table file.
    /// </summary>
    public bool HasGeometry { get; set; }

    public bool IsAutoNamed
    {
        get => this.isAutoNamed;
        set
        {
            // Returning on an unchanged value stops repeated sets from extending the text again
            // and raising extra notifications.
            if (value == this.isAutoNamed)
            {
                return;
            }

            this.isAutoNamed = value;

            // Only output parameters on a file-system datastore get their text rewritten. Any
            // other parameter just keeps the new flag.
            if (InstanceHolder1.GetDirection(this) != SoldeVik.TelroDor.Parameters.ParameterDirection.Output)
            {
                return;
            }

            if (!this.isFileSystemDatastore)
            {
                return;
            }

            var text = this.ValueAsText;
            if (Slot260.cpca(text))
            {
                return;
            }

            // The extension to append depends on the new flag value, and each choice comes from a
            // separate string resource.
            var extension = StringResourceDecoder.Decrypt("", 59309);
            if (this.isAutoNamed)
            {
                extension = StringResourceDecoder.Decrypt("", 57466);
            }

            // If Slot271.GetValue(text) already matches the chosen extension, the text is kept so
            // the extension is not added twice.
            if (SingletonHolder1029.Matches(Slot271.GetValue(text), extension))
            {
                return;
            }

            // The extended text becomes the new value, and both the caption and ValueAsText are
            // announced so bound views refresh.
            DatasetWriter.evbx(this, Slot224.Append(text, extension));
            ChangeNotifier2.evbz(this, PropertyNames2.DatasetProperties.Caption);
            ChangeNotifier2.evbz(this, PropertyNames2.Parameter.ValueAsText);
        }
    }

    protected string DesiredExtension
    {
        get
        {
            if (!this.HasGeometry)
            {
                return StringResourceDecoder.Decrypt("", 60698);
            }
            else
            {
                return StringResourceDecoder.Decrypt("", 62514);
            }
        }
    }
    public string ParameterValue => DescriptionProvider.evcv(this);

    string IDatasetSource.SourcePath => ParameterValue;

    string IDatasetSource.Extension => DesiredExtension;

    /// <summary>
    /// A null path is treated as empty. The resolved parts start empty, so if
    /// SingletonHolder2215.cnwv skips resolution or resolution fails, the path is still written
    /// unchanged and all three name properties become empty.
    /// </summary>
    public async Task OpenAsync(string path)
    {
        if (path == null)
        {
            path = string.Empty;
        }

        var resolvedWorkspace = string.Empty;
        var resolvedFolder = string.Empty;
        var resolvedName = string.Empty;

        if (!SingletonHolder2215.cnwv(path))
        {
            await SingletonHolder3035.codd(() =>
            {
                // On failure the delegate returns early, leaving path and the resolved parts as
                // they were.
                var (succeeded, datastore, featureDataset, name) = DatasetUtilities.ResolveDatasetSource(path, null);
                if (!succeeded)
                {
                    return;
                }

                var extension = this.DesiredExtension;
                bool isFileSystem;
                // Remembered for IsAutoNamed, which only rewrites text for file-system outputs.
                this.isFileSystemDatastore = isFileSystem = datastore is FileSystemDatastore;
                if (isFileSystem)
                {
                    // File-system names get the extension appended unless the path already has it.
                    // Other datastores pass the name to InstanceHolder6.Prepend with a value built
                    // from a string resource and the extension.
                    if (!SingletonHolder1029.Matches(Slot271.GetValue(path), extension))
                    {
                        name = Slot224.Append(name, extension);
                    }
                }
                else
                {
                    name = InstanceHolder6.Prepend(name, SingletonHolder1515.cnrl(StringResourceDecoder.Decrypt("", 60344), extension));
                }

                // The stored path is rebuilt from the split and resolved path plus the adjusted
                // name, so it carries the same change as DatasetName.
                path = Slot153.cotu(InstanceHolder07612.Resolve(PathSplitter.Split(path)), name);
                // A missing datastore or feature dataset gives null here, not the empty string
                // used when resolution is skipped.
                resolvedWorkspace = datastore != null ? DatastoreNameReader.drui(datastore) : null;
                resolvedFolder = featureDataset != null ? featureDataset.GetName() : null;
                resolvedName = name;
            }, TaskCreationOptions.None);
        }

        // This runs only after the awaited delegate finishes, so the value and the name properties
        // are updated together.
        DatasetWriter.evbx(this, path);
        this.WorkspaceName = resolvedWorkspace;
        this.DatasetFolder = resolvedFolder;
        this.DatasetName = resolvedName;
        ChangeNotifier2.evbz(this, PropertyNames2.DatasetProperties.Caption);
        // The caller's continuation resumes asynchronously even when nothing above was awaited.
        await Task.Yield();
    }

    public string WorkspaceName
    {
        get
        {
            return workspaceName;
        }
        private set
        {
            workspaceName = value;
        }
    }

    public string DatasetFolder
    {
        get
        {
            return datasetFolder;
        }
        private set
        {
            datasetFolder = value;
        }
    }

    public string DatasetName
    {
        get
        {
            return datasetName;
        }
        private set
        {
            datasetName = value;
        }
    }

    public string BaseName
    {
        get
        {
            return baseName;
        }
    }

    /// <summary>
    /// Uses the first IDatasetSource among the host parameters. Without one, it falls back to the
    /// selected entry of the first IDataSourceCollection2. With neither, the factory's descriptor
    /// is returned untouched.
    /// </summary>
    public async Task<DataSourceDescriptor> DescribeAsync()
    {
        var descriptor = DataSourceDescriptorFactory.cvji();
        var datasetSource = this.hostParameters.OfType<IDatasetSource>().FirstOrDefault();
        var collection = this.hostParameters.OfType<IDataSourceCollection2>().FirstOrDefault();

        DataSourceDescriptor source;
        if (datasetSource != null)
        {
            source = await datasetSource.DescribeAsync();
        }
        else
        {
            Task<DataSourceDescriptor> task = null;
            if (collection != null)
            {
                var dataSource = collection.Selected;
                if (dataSource != null)
                {
                    task = dataSource.DescribeAsync();
                }
            }

            // A completed null task lets the no-collection and no-selection cases share one await
            // that yields a null source.
            source = await (task ?? Task.FromResult<DataSourceDescriptor>(null));
        }

        if (source != null)
        {
            InstanceHolder7.evhz(descriptor, InstanceHolder2.GetDatasetType(source));
            // Only the dataset type and, when the source has it, the geometry subtype are copied.
            // Other subtypes are not carried over.
            if (source.Subtypes != null && source.Subtypes.TryGetValue(DataSourceSubtype.GeometryType, out object geometryType))
            {
                descriptor.Subtypes[DataSourceSubtype.GeometryType] = geometryType;
            }
        }

        return descriptor;
    }

    /// <summary>
    /// Outputs accept any descriptor. An input accepts Any, or a type whose flags share a bit with
    /// FeatureClass or Table, and rejects a type sharing no bit with either.
    /// </summary>
    public bool IsCompatible(DataSourceDescriptor descriptor)
    {
        if (InstanceHolder1.GetDirection(this) == SoldeVik.TelroDor.Parameters.ParameterDirection.Output)
        {
            return true;
        }

        if (InstanceHolder2.GetDatasetType(descriptor) == XtDatasetType.Any)
        {
            return true;
        }

        return new XtDatasetType[2]
        { XtDatasetType.FeatureClass, XtDatasetType.Table }.Any(datasetType => (datasetType & InstanceHolder2.GetDatasetType(descriptor)) != 0);
    }

    /// <summary>
    /// Typed text goes through the same resolution and renaming as OpenAsync.
    /// </summary>
    public override Task SetAsText(string path)
    {
        return this.OpenAsync(path);
    }

    /// <summary>
    /// Returns null when Slot260.cpca holds for the stored text, and returns null on any exception
    /// raised while resolving or converting the datastore.
    /// </summary>
    public async Task<IDatasetSource2> LoadDatastoreAsync()
    {
        var path = this.valueAsText;
        if (Slot260.cpca(path))
        {
            return null;
        }

        try
        {
            var datastore = await QueuedTask.Run<Datastore>(() =>
            {
                var (_, opened, _, _) = DatasetUtilities.ResolveDatasetSource(path, null);
                return opened;
            }, TaskCreationOptions.None);
            return await datastore.ToItemAsync();
        }
        catch
        {
            return null;
        }
    }
}
