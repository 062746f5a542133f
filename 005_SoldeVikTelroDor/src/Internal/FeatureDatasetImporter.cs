/*
 * Opens a feature dataset from a path by trying a fixed list of datastore openers in order and
 * wrapping the datastore it gets back. Problems are returned as failed data sources carrying an
 * update mode rather than thrown as exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class FeatureDatasetImporter : LoaderBase2
    {
        /// <summary>
        /// Order matters: the first opener whose CanOpen accepts the path is used, so earlier
        /// entries take precedence.
        /// </summary>
        protected IReadOnlyList<IDatastoreOpener> ItemFilters { get; }
            = new IDatastoreOpener[]
            {
                new GdbDatastoreOpener(),
                new FileGeodatabaseProvider(),
                new GeodatabaseFileOpener()
            };

        public override async Task<IDataSource> ExecuteAsync(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return FailedDataSource.Create(path, UpdateMode.NotFound);
            }

            IDatastoreOpener opener = ItemFilters?.FirstOrDefault(o => o.CanOpen(path));

            if (opener is null)
            {
                return FailedDataSource.Create(path, UpdateMode.Format);
            }

            (Datastore datastore, FeatureDatasetDefinition featureDataset) = await opener.TryReopen(path);

            // Only the datastore is checked, so a null feature dataset definition still yields a
            // DatastoreSource.
            if (datastore == null)
            {
                return FailedDataSource.Create(path, UpdateMode.NotFound);
            }

            return new DatastoreSource(path, datastore, featureDataset);
        }
    }
}
