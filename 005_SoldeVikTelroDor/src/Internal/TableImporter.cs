using System.Collections.Generic;
using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class TableImporter : DatasetLoader<Table>
    {
        protected override IReadOnlyList<IDatastoreOpener> RequiredItems { get; }
            = new IDatastoreOpener[]
            {
                Workspace.RegardedAs<Geodatabase>(),
                Workspace.RegardedAs<FileGeodatabase>(),
                Workspace.RegardedAs<FileSystemDatastore>(),
                Workspace.RegardedAs<TableDataset>()
            };
    }
}
