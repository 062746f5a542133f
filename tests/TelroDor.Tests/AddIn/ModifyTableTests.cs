using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using ArcGIS.Core.Geometry;
using ArcGIS.Core.Data;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.DataConverters;
using SoldeVik.TelroDor.Tools.ModifyTable;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // Modify table: behind the licence check (its Item checks it), the tool's worker (DatasetBuilder) makes the output table
    // and adds the defined fields through the host's geoprocessing (not run by the stand-in) and names its copy's progress by an absent
    // resource; so the output stands here as the host makes it, and the worker's copy fills it as CopyRowsAsync runs it: the field
    // bindings of the defined schema, then the copy's row handler over the input table's rows.
    public class ModifyTableTests : IDisposable
    {
        private readonly string _root = Directory.CreateTempSubdirectory("t16if").FullName;

        public void Dispose() => Directory.Delete(_root, true);

        // (The part's field type is named by its text: 006 holds a type of the same name.)
        private static FieldDescriptorEx Defined(string name, string type, string source = null, CapitalizationType capitalization = CapitalizationType.None, object defaultValue = null) => new()
        {
            Name = name, TypeStr = type, SourceFieldName = source, Capitalization = capitalization, DefaultValue = defaultValue,
            ValueSource = source == null ? FieldValueSourceType.None : FieldValueSourceType.Field,
        };

        [Fact]
        public void Modify_table_fills_the_renamed_fields_from_their_source_fields_and_a_new_field_with_its_default()
        {
            var gdb = new Geodatabase("/tmp/t16mt.gdb");
            var owners = new Table(gdb, new TableDefinition("owners", new[] { new Field("OBJECTID", FieldType.OID), new Field("Name", FieldType.String, length: 20), new Field("Code", FieldType.Integer) }));
            foreach (var (name, code) in new[] { ("o'hara", 3), ("smith", 7) })
            {
                var buffer = owners.CreateRowBuffer();
                (buffer["Name"], buffer["Code"]) = (name, code);
                owners.CreateRow(buffer);
            }
            var output = new Table(gdb, new TableDefinition("owners2", new[] { new Field("OBJECTID", FieldType.OID), new Field("OWNER", FieldType.String, length: 5), new Field("Class", FieldType.Integer), new Field("Note", FieldType.String) }));
            var source = new TableSource(owners);
            var schema = new[] { Defined("OBJECTID", "OID"), Defined("OWNER", "String", "Name", CapitalizationType.Upper), Defined("Class", "Integer", "Code"), Defined("Note", "String", defaultValue: "none") };

            var copy = new FieldCopyOperation(source, false) { Target = output, Buffer = DatasetBuilder.BuildFieldBindings(source, output, schema) };
            using (var rows = (LayerProcessorBase.RowProcessor)typeof(FieldCopyOperation).GetMethod("CreateItem", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(copy, new object[] { null }))
                foreach (var row in owners.Search().AsEnumerable().ToList())
                    rows.Process(row, new GridToolTests.Tracker());

            // OWNER holds 5 characters: a longer value is cut and ends with an ellipsis.
            Assert.Equal(new[] { "O'HA… 3 none", "SMITH 7 none" }, output.Search().AsEnumerable().Select(r => $"{r["OWNER"]} {r["Class"]} {r["Note"]}"));
        }

        [Fact]
        public async Task Import_fields_hands_back_the_selected_fields_with_the_input_shape_description()
        {
            string path = Directory.CreateDirectory(Path.Combine(_root, "data.gdb")).FullName;
            var gdb = new Geodatabase(new FileGeodatabaseConnectionPath(new Uri(path)));
            var wells = new FeatureClass(gdb, new FeatureClassDefinition("wells", new[] { new Field("OBJECTID", FieldType.OID), new Field("Shape", FieldType.Geometry), new Field("Depth", FieldType.Double) }, GeometryType.Point, SpatialReferences.WGS84));
            gdb.Add(wells);
            var tool = new ImportFieldsTool();
            await tool.Initialize();
            var input = await tool.InputDatasetParameter.AddFileAsync(Path.Combine(path, "wells"));
            tool.FieldsParameter.SelectedFields = ((IFieldSource)input).Fields.Where(f => f.Name != "OBJECTID").ToList();

            await tool.Execute(tool.Parameters);

            Assert.Equal(new[] { "Shape", "Depth" }, tool.Fields.Select(f => f.Name));
            Assert.True(tool.Fields[0].GeometryDef.SpatialReference.WkId == 4326 && tool.Fields[1].GeometryDef == null);
        }

        [Fact]
        public void Coordinate_system_editor_lists_the_inverse_flattening_of_the_spheroid()
        {
            var field = new FieldDescriptorEx { GeometryDef = new GeometryDescriptor { SpatialReferenceWkt = "GEOGCS[\"GCS_WGS_1984\",DATUM[\"D_WGS_1984\",SPHEROID[\"WGS_1984\",6378137.0,298.257223563]],PRIMEM[\"Greenwich\",0.0],UNIT[\"Degree\",0.0174532925199433]]" } };

            var info = new SoldeVik.TelroDor.UI.ViewModels.ModifyTable.FieldCoordinateSystemViewModel(field).SpatialReferenceInfo;

            Assert.Equal(298.257223563, double.Parse(info["Inverse Flattening"], System.Globalization.CultureInfo.CurrentCulture));
        }
    }
}
