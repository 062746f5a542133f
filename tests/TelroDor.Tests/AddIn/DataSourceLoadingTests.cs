using System;
using System.IO;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using SoldeVik.TelroDor.Internal;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // A dataset path typed into a tool's input: the loader finds the datastore that can open the path's folder and opens
    // the dataset in it by name.
    public class DataSourceLoadingTests
    {
        [Fact]
        public async Task A_table_path_in_a_file_geodatabase_opens_the_table_and_a_missing_name_opens_nothing()
        {
            string gdb = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".gdb");
            Directory.CreateDirectory(gdb);
            try
            {
                var geodatabase = new Geodatabase(new FileGeodatabaseConnectionPath(new Uri(gdb)));
                geodatabase.Add(new Table(geodatabase, new TableDefinition("Parcels", new[] { new Field("NAME", FieldType.String) })));

                var source = await new TableImporter().ExecuteAsync(Path.Combine(gdb, "Parcels"));
                var table = Assert.IsType<TableDataSource>(source);
                Assert.Equal("Parcels", table.Table.GetName());
                Assert.Equal(Path.Combine(gdb, "Parcels"), table.DataSourcePath);

                Assert.Null(await new TableImporter().ExecuteAsync(Path.Combine(gdb, "Roads")));
            }
            finally
            {
                Directory.Delete(gdb, true);
            }
        }

        [Fact]
        public async Task A_geopackage_file_opens_as_a_database_over_the_file()
        {
            string gpkg = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".gpkg");
            File.WriteAllBytes(gpkg, Array.Empty<byte>());
            try
            {
                IDatastoreOpener opener = new FolderDatastore();
                Assert.True(opener.CanOpen(gpkg));

                var datastore = Assert.IsType<Database>((await opener.TryReopen(gpkg)).Item1);
                Assert.Equal(gpkg, Assert.IsType<SQLiteConnectionPath>(datastore.GetConnector()).Path.LocalPath);
            }
            finally
            {
                File.Delete(gpkg);
            }
        }
    }
}
