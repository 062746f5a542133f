/*
 * Loads a feature class stored inside a CAD dataset from a nested catalog path. The path is split
 * into a feature path and a feature class name, and the feature path is split again into a CAD
 * dataset path and name. The search service opens the datastore from the feature path, then the
 * CAD dataset is opened by name, and then the feature class within it. A missing piece returns
 * null, and a geometry type rejected by the inherited filter yields an unsupported error source.
 */
namespace SoldeVik.TelroDor.Internal;

using System.Collections.Generic;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Objects.Geometry;

internal sealed class GeometryFeatureLoader : FeatureClassLoader
{
    private readonly IDatastoreOpener _searchService = SearchService.CreateWithDefaults();

    public GeometryFeatureLoader(IEnumerable<GeometryType> geometryTypes)
        : base(geometryTypes)
    {
    }

    public override async Task<IDataSource?> ExecuteAsync(string path)
    {
        var (featurePath, featureClassName) = path.TryDestructureCatalogUri();

        if (string.IsNullOrEmpty(featurePath))
        {
            return null;
        }

        // Only the emptiness of cadDatasetPath is checked, while cadDatasetName picks the CAD
        // dataset below.
        var (cadDatasetPath, cadDatasetName) = featurePath.TryDestructureCatalogUri();

        if (string.IsNullOrEmpty(cadDatasetPath))
        {
            return null;
        }

        var (datastore, _) = await this._searchService.OpenDatastoreAsync(featurePath);

        if (datastore is null)
        {
            return null;
        }

        CadDataset? cadDataset = await QueuedTask.Run(() => datastore.TryOpenDataset<CadDataset>(cadDatasetName, out CadDataset? opened) ? opened : null);

        if (cadDataset is null)
        {
            return null;
        }

        FeatureClass? featureClass = await QueuedTask.Run(() => cadDataset.OpenDataset<FeatureClass>(featureClassName));

        if (featureClass is null)
        {
            return null;
        }
        
        var isValidFeatureClass = await QueuedTask.Run(() => this.Accepts(featureClass));

        if (!isValidFeatureClass)
        {
            return ExportOrOpenFileGalleryItemAction.CreateError(path, UpdateMode.Unsupported);
        }

        var item = await QueuedTask.Run(() => new FeatureClassDataSource(featureClass, path));

        return item;
    }
}
