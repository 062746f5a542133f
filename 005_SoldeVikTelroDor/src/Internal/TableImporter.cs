/*
 * Loads tables through the shared dataset loading logic, using its own list of datastore openers.
 */
using System.Collections.Generic;
using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class TableImporter : DatasetLoader<Table>
    {
        /// <summary>
        /// When several openers can open the path, the earlier one in this list is used.
        /// </summary>
        protected override IReadOnlyList<IDatastoreOpener> RequiredItems { get; }
            = new IDatastoreOpener[]
            {
                new GdbDatastoreOpener(),
                new FileGeodatabaseProvider(),
                new FileSystemDatastoreProbe(),
                new GeodatabaseFileOpener()
            };
    }
}
