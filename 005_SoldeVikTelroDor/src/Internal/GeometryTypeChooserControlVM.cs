namespace SoldeVik.TelroDor.Internal;

using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;
using DataSourceDescriptor = SoldeVik.TelroDor.Parameters.DataSourceDescriptor;

/// <summary>
/// Represents an output feature class parameter.
/// </summary>
/// <remarks>The output dataset is resolved from a path. The expected geometry type is either set explicitly or
/// taken from the input parameters of the hosting tool.</remarks>
public sealed class
    OutputFeatureClassParameter : ToolParameter2, IDatasetSource, IParameter, IParameterEvents, IDisposable
{
    private GeometryType _geometry;

    public GeometryType Geometry { get => _geometry; set => SetGeometryType(value); }

    private readonly string _desiredExtension = ".gdb";

    protected string DesiredExtension => _desiredExtension;

    public OutputFeatureClassParameter(string name, string description,
        ParameterType parameterType = ParameterType.Required)
        : base(name, description, parameterType, ParameterDirection.Output)
    {
    }

    public bool HasDatastore => !string.IsNullOrEmpty(Workspace);
    public FeatureDataset CurrentFeatureDataset => null;
    public string Workspace { get; private set; }
    public string FeatureDatasetName { get; private set; }
    public string DatasetName { get; private set; }
    public string Location => ValueAsText;
    string IDatasetSource.SourcePath => Location;
    string IDatasetSource.Extension => DesiredExtension;

    /// <summary>
    /// Opens the output dataset at the specified path and updates the workspace and dataset names.
    /// </summary>
    /// <param name="path">The path to the output dataset.</param>
    public async Task OpenAsync(string path)
    {
        if (path == null)
        {
            path = string.Empty;
        }

        var workspace = string.Empty;
        var featureDatasetName = string.Empty;
        var datasetName = string.Empty;
        ArcGIS.Core.Geometry.SpatialReference spatialReference = null;

        if (!string.IsNullOrWhiteSpace(path))
        {
            await Task.Factory.StartNew(
                () =>
                {
                    var (result, datastore, featureDatasetDefinition, fileName) =
                        DatasetUtilities.ResolveDatasetSource(path, null);

                    if (!result)
                        return;

                    var desiredExtension = DesiredExtension;

                    if (datastore is FileSystemDatastore)
                    {
                        if (!Path.GetExtension(path).Equals(desiredExtension))
                        {
                            fileName = Path.ChangeExtension(fileName, desiredExtension);
                        }
                    }

                    path = Path.GetDirectoryName(new DirectoryInfo(path).FullName);
                    path = Path.Combine(path, fileName);

                    workspace = datastore != null ? datastore.GetDatastorePath() : null;
                    featureDatasetName = featureDatasetDefinition != null
                        ? featureDatasetDefinition.GetName()
                        : null;
                    datasetName = fileName;
                    spatialReference = featureDatasetDefinition?.GetSpatialReference();
                }, TaskCreationOptions.None);
        }

        ValueAsText = path;
        Workspace = workspace;
        FeatureDatasetName = featureDatasetName;
        DatasetName = datasetName;
        SpatialReference = spatialReference;
        RaisePropertyChanged(PropertyNames2.DatasetProperties.Caption);
        await Task.Yield();
    }

    public string AliasName { get; set; }

    /// <summary>The output's spatial reference: that of the feature dataset it is created in (null when none), and whether it has z.</summary>
    public ArcGIS.Core.Geometry.SpatialReference SpatialReference { get; set; }
    public bool HasZ { get; set; }

    /// <summary>The message of an output that can't be derived from the input's selection.</summary>
    public static string OutputPathDerivedFromSelectionNotYetSupported => Properties.Resources.OutputPathDerivedFromSelectionNotYetSupported;

    public void SetGeometryType(GeometryType value)
    {
        _geometry = value switch
        {
            GeometryType.Unknown => throw new ArgumentOutOfRangeException(nameof(value)),
            GeometryType.Null => throw new ArgumentOutOfRangeException(nameof(value)),
            GeometryType.Bizzare => throw new ArgumentOutOfRangeException(nameof(value)),
            _ => value
        };
    }

    /// <summary>
    /// Describes the output dataset as a feature class with the expected geometry type.
    /// </summary>
    /// <returns>A descriptor of the output feature class.</returns>
    public async Task<DataSourceDescriptor> DescribeAsync()
    {
        var dataSourceDescriptor = DataSourceDescriptorFactory.Create();
        InstanceHolder7.SetDatasetType(dataSourceDescriptor, XtDatasetType.FeatureClass);

        var geometryType = Geometry;
        if (geometryType != GeometryType.Unknown && geometryType != GeometryType.Null)
        {
            dataSourceDescriptor.Subtypes[DataSourceSubtype.GeometryType] = (int)Geometry;
            return dataSourceDescriptor;
        }

        var firstOrDefault = hostParameters.OfType<IDatasetSource>().FirstOrDefault();
        var firstOrDefault1 = hostParameters.OfType<IDataSourceCollection2>().FirstOrDefault();

        DataSourceDescriptor dataSourceDescriptor1;
        if (firstOrDefault != null)
        {
            dataSourceDescriptor1 = await firstOrDefault.DescribeAsync();
        }
        else
        {
            var cimStandardDataset = firstOrDefault1?.Selected;
            var dataSourceDescriptorTask = cimStandardDataset?.DescribeAsync();

            dataSourceDescriptorTask ??= Task.FromResult<DataSourceDescriptor>(null);

            dataSourceDescriptor1 = await dataSourceDescriptorTask;
        }

        if (dataSourceDescriptor1?.Subtypes != null &&
            dataSourceDescriptor1.Subtypes.TryGetValue(
                DataSourceSubtype.GeometryType, out var geometryTypeObject))
        {
            dataSourceDescriptor.Subtypes[DataSourceSubtype.GeometryType] = geometryTypeObject;
        }

        return dataSourceDescriptor;
    }

    /// <inheritdoc />
    public async override Task SetAsText(string text)
    {
        if (Kind == ParameterType.Derived)
        {
            ValueAsText = text;
        }
        else
        {
            await OpenAsync(text);
        }
    }

    /// <summary>
    /// Determines whether the specified data source can be used for this parameter.
    /// </summary>
    /// <param name="candidateDataSource">The candidate data source.</param>
    /// <returns><see langword="true"/> if the data source is compatible; otherwise, <see langword="false"/>.</returns>
    public bool IsCompatible(DataSourceDescriptor candidateDataSource)
    {
        if (Direction == ParameterDirection.Output)
            return true;

        if (candidateDataSource.Type == XtDatasetType.Any)
            return true;

        if ((candidateDataSource.Type & XtDatasetType.FeatureClass) == 0)
            return false;

        if (!candidateDataSource.Subtypes.TryGetValue(
                DataSourceSubtype.GeometryType, out var geometryTypeObject))
            return true;

        var geometryType = (GeometryType)geometryTypeObject;

        if (Geometry == geometryType)
            return true;

        return false;
    }
}
