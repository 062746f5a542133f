/*
 * Turns a path into a data source by splitting it into an item name and a dataset name, reopening
 * the item's datastore with an opener from RequiredItems, and opening the named TDataset inside
 * it. Each step that finds nothing returns null, while a dataset rejected by Accepts yields a
 * failed source marked unsupported. Opening the dataset, running the Accepts check and building
 * the source all run through QueuedTask.Run. Subclasses supply the openers and may narrow Accepts.
 */
namespace SoldeVik.TelroDor.Internal;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework.Threading.Tasks;

internal abstract class DatasetLoader<TDataset> : LoaderBase2
    where TDataset : Dataset
{
    protected abstract IReadOnlyList<IDatastoreOpener> RequiredItems { get; }

    public override async Task<IDataSource?> ExecuteAsync(string path)
    {
        var (itemName, datasetName) = path.SplitDatasetPath();

        if (string.IsNullOrEmpty(itemName))
        {
            return null;
        }

        // The order of RequiredItems matters because the first candidate whose CanOpen returns
        // true is used, and a null list leads to a null result here.
        IDatastoreOpener? opener = this.RequiredItems?.FirstOrDefault(candidate => candidate.CanOpen(itemName));

        if (opener is null)
        {
            return null;
        }

        var (datastore, _) = await opener.TryReopen(itemName);

        if (datastore is null)
        {
            return null;
        }

        ArcGIS.Desktop.Core.Item? item = ArcGIS.Desktop.Core.ItemFactory.Instance.Create(path, ArcGIS.Desktop.Core.ItemFactory.ItemType.PathItem);

        if (item is not null)
        {
            // A path whose item path contains the text FileGeodatabase returns null here, even
            // though its datastore has already been reopened.
            if (item.Path.Contains("FileGeodatabase"))
            {
                return null;
            }
        }

        var dataset = await QueuedTask.Run(() => datastore.TryOpenDataset<TDataset>(datasetName, out TDataset? opened) ? opened : null);

        if (dataset is null)
        {
            return null;
        }

        var isValidDataset = await QueuedTask.Run(() => this.Accepts(dataset));

        if (!isValidDataset)
        {
            return FailedDataSource.Create(path, UpdateMode.Unsupported);
        }

        var item2 = await QueuedTask.Run<DatasetDataSource>(() =>
        {
            // FeatureClass derives from Table, so it has to be tested first; otherwise feature
            // classes would be wrapped as plain table sources.
            if (dataset is FeatureClass featureClass)
            {
                return new FeatureClassDataSource(featureClass, path);
            }

            if (dataset is Table table)
            {
                return new TableDataSource(table, path);
            }

            return new DatasetDataSource(dataset, path);
        });

        return item2;
    }

    protected virtual bool Accepts(TDataset dataset)
        => true;
}
