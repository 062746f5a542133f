using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The domain manager (behind its Item's licence check): the store its window lists, the domains Table to domain creates in it, and
    // its coded value domain, as Table to coded values fills it: codes read from a table are converted to the domain's type.
    public class DomainManagerTests : IDisposable
    {
        private readonly string _root = Directory.CreateTempSubdirectory("dm").FullName;

        public void Dispose() => Directory.Delete(_root, true);

        private sealed class Reporter : IProgressReporter
        {
            public bool IsCanceled { get; set; }
            public string Message { get; set; }
            public int CurrentPosition { get; set; }
            public int MinRange { get; set; }
            public int MaxRange { get; set; }
            public int StepValue { get; set; }
            public void SetIndeterminate() { }
            public void Step() { }
        }

        // A file geodatabase whose parcels table has a field with the coded value domain Classes (1, 2) and one with the range domain Depths.
        private string Geodatabase()
        {
            string path = Directory.CreateDirectory(Path.Combine(_root, "dm" + Guid.NewGuid().ToString("N") + ".gdb")).FullName;
            var gdb = new Geodatabase(new FileGeodatabaseConnectionPath(new Uri(path)));
            var classes = new CodedValueDomain("Classes", FieldType.Integer, new[] { new System.Collections.Generic.KeyValuePair<object, string>(2, "two"), new(1, "one") });
            gdb.Add(new Table(gdb, new TableDefinition("parcels", new[] { new Field("OBJECTID", FieldType.OID), new Field("Class", FieldType.Integer, domain: classes),
                new Field("Depth", FieldType.Double, domain: new RangeDomain("Depths", FieldType.Double, 0.0, 9.5)) })));
            return path;
        }

        [Fact]
        public async Task The_store_lists_the_domains_of_the_geodatabase_it_loads()
        {
            var store = new GeodatabaseDomainStore(Array.Empty<string>());
            Assert.Empty(store.DomainDefinitions);

            string path = Geodatabase();
            await store.LoadWorkspaceAsync(path);

            Assert.Equal(path, store.WorkspacePath);
            var coded = Assert.IsType<CodedValueDomain2>(store.FindDomainByName("Classes"));
            Assert.Equal(new[] { (1, "one"), (2, "two") }, Enumerable.Range(0, coded.Count).Select(i => ((int)coded.GetValue(i), coded.GetName(i))));
            var range = Assert.IsType<RangeDomainImpl>(store.FindDomainByName("Depths"));
            Assert.Equal((0.0, 9.5), ((double)range.MinValue, (double)range.MaxValue));
            Assert.All(store.DomainDefinitions, d => Assert.True(d.IsEnabled));
            Assert.False(store.HasChanges());
        }

        [Fact]
        public async Task Table_to_domain_adds_a_new_domain_under_a_name_of_its_own_and_the_store_creates_it()
        {
            var store = new GeodatabaseDomainStore(new[] { Geodatabase() });
            var table = new Table(null, new TableDefinition("classes", new[] { new Field("OBJECTID", FieldType.OID), new Field("Code", FieldType.Integer), new Field("Label", FieldType.String) }));
            var buffer = table.CreateRowBuffer();
            (buffer["Code"], buffer["Label"]) = (3, "three");
            table.CreateRow(buffer);

            var domain = (CodedValueDomain2)store.CreateDomain(DomainType.CodedValue, "Classes");
            domain.FieldType = DomainFieldType.Integer;
            var source = new TableSource(table);
            SoldeVik.TelroDor.Tools.Table2CodedValuesTool.UpdateCodedValueDomain(domain, source, source.GetField("Code"), source.GetField("Label"));
            store.AddDomain(domain);

            Assert.NotEqual("Classes", domain.Name);
            Assert.False(domain.IsEnabled);
            Assert.True(store.HasChanges());
            var twin = store.CreateDomain(DomainType.Range);
            twin.Name = "Classes";
            Assert.Throws<InvalidOperationException>(() => store.AddDomain(twin));
            Assert.False(await store.ValidateDomainsAsync(new Reporter { IsCanceled = true }));
            Assert.False(domain.IsEnabled);

            Assert.True(await store.ValidateDomainsAsync(new Reporter()));
            Assert.True(domain.IsEnabled);
            Assert.Equal(domain.Name, domain.OriginalName);
        }

        [Fact]
        public async Task Table_to_coded_values_fills_the_domain_from_the_table_its_parameters_name()
        {
            string path = Geodatabase();
            var gdb = new Geodatabase(new FileGeodatabaseConnectionPath(new Uri(path)));
            var table = new Table(gdb, new TableDefinition("classes", new[] { new Field("OBJECTID", FieldType.OID), new Field("Code", FieldType.Integer), new Field("Label", FieldType.String) }));
            gdb.Add(table);
            foreach (var (code, label) in new[] { (4, "four"), (3, "three") })
            {
                var buffer = table.CreateRowBuffer();
                (buffer["Code"], buffer["Label"]) = (code, label);
                table.CreateRow(buffer);
            }
            var domain = (CodedValueDomain2)new GeodatabaseDomainStore(new[] { path }).FindDomainByName("Classes");
            var tool = new SoldeVik.TelroDor.Tools.Table2CodedValuesTool(domain);
            await tool.Initialize();

            var input = (SourceItemList)tool.Parameters["in_table"];
            var fields = ((IFieldSource)await input.AddFileAsync(Path.Combine(path, "classes"))).Fields;
            ((FieldSelector)tool.Parameters["code_field"]).SelectedField = fields.First(f => f.Name == "Code");
            ((FieldSelector)tool.Parameters["desc_field"]).SelectedField = fields.First(f => f.Name == "Label");
            await tool.Execute(tool.Parameters);

            Assert.Equal(new[] { (1, "one"), (2, "two"), (4, "four"), (3, "three") }, Enumerable.Range(0, domain.Count).Select(i => ((int)domain.GetValue(i), domain.GetName(i))));
            Assert.True(domain.IsModified());
        }

        // The window's Table to range values (ImportRangeValuesFromTable_OnClick) opens the tool over a copy of the selected range domain in
        // ImportRangeValuesFromTableViewModel, whose pages set the tool's parameters (the window, its view models and the field page hold
        // WPF types, which can't be made here); run through those parameters, the tool sets the range to the table's smallest and largest value.
        [Fact]
        public async Task Table_to_range_values_sets_the_range_from_the_table_its_parameters_name()
        {
            string path = Geodatabase();
            var gdb = new Geodatabase(new FileGeodatabaseConnectionPath(new Uri(path)));
            var table = new Table(gdb, new TableDefinition("soundings", new[] { new Field("OBJECTID", FieldType.OID), new Field("Depth", FieldType.Double) }));
            gdb.Add(table);
            foreach (double depth in new[] { 4.5, 12.0, 2.5 })
            {
                var buffer = table.CreateRowBuffer();
                buffer["Depth"] = depth;
                table.CreateRow(buffer);
            }
            var domain = (RangeDomainImpl)new GeodatabaseDomainStore(new[] { path }).FindDomainByName("Depths");
            var tool = new Table2RangeValuesTool(domain);
            await tool.Initialize();

            var input = (SourceItemList)tool.Parameters[Table2RangeValuesTool.ParameterNames.InputTable];
            var fields = ((IFieldSource)await input.AddFileAsync(Path.Combine(path, "soundings"))).Fields;
            ((FieldSelector)tool.Parameters[Table2RangeValuesTool.ParameterNames.ValueField]).SelectedField = fields.First(f => f.Name == "Depth");
            await tool.Execute(tool.Parameters);

            Assert.Equal((2.5, 12.0), ((double)domain.MinValue, (double)domain.MaxValue));
            Assert.True(domain.IsModified());
        }

        // The window's domain usage and its "show unused domains" filter ask the store's catalog for the fields that use a domain.
        [Fact]
        public async Task The_catalog_finds_the_fields_that_use_a_domain()
        {
            var store = new GeodatabaseDomainStore(Array.Empty<string>());
            await store.LoadWorkspaceAsync(Geodatabase());
            var catalog = store.CurrentSelection;
            await catalog.Search(new Reporter());

            Assert.True(catalog.HasFieldNamed("Depths"));
            Assert.False(catalog.HasFieldNamed("Class"));
            var used = Assert.Single(catalog.GetDatasetsNamed("Classes"));
            Assert.Equal(("parcels", "Class"), (used.Name, Assert.Single(used.Fields).Name));
        }

        [Fact]
        public void Coded_values_are_converted_to_the_domain_field_type_and_checked()
        {
            var domain = new CodedValueDomain2 { Name = "Classes", FieldType = DomainFieldType.Integer };
            domain.AddEntry("5", "five");
            domain.AddEntry(7L, "seven");

            Assert.Equal(5, domain.GetValue(0));
            Assert.Equal(7, domain.GetValue(1));
            Assert.True(domain.IsValidValue((short)7));
            Assert.False(domain.IsValidValue("x"));
            Assert.True(domain.TryConvertValue(2.0, out object converted));
            Assert.Equal(2, converted);
            Assert.False(domain.TryConvertValue(DateTime.Today, out _));
        }

        [Fact]
        public void Domains_copied_and_pasted_keep_their_values()
        {
            // The window's copy and paste of domains (their clipboard XML), under a culture with decimal commas.
            using var culture = new CultureScope("de-DE");
            var range = new RangeDomainImpl { Name = "Depths", FieldType = DomainFieldType.Double };
            (range.MinValue, range.MaxValue) = (0.5, 2.5);
            var days = new CodedValueDomain2 { Name = "Days", FieldType = DomainFieldType.Date };
            days.AddEntry(new DateTime(2020, 12, 31, 18, 30, 0), "eve");
            var times = new CodedValueDomain2 { Name = "Times", FieldType = DomainFieldType.TimeOnly };
            times.AddEntry(new TimeOnly(6, 15, 30), "dawn");

            var pasted = DomainExtensions.DeserializeDomains(new DomainDefinition[] { range, days, times }.XmlSerialize()).ToList();

            Assert.Equal(new object[] { 0.5, 2.5, new DateTime(2020, 12, 31, 18, 30, 0), new TimeOnly(6, 15, 30) },
                new[] { ((RangeDomainImpl)pasted[0]).MinValue, ((RangeDomainImpl)pasted[0]).MaxValue, ((CodedValueDomain2)pasted[1]).GetValue(0), ((CodedValueDomain2)pasted[2]).GetValue(0) });
        }
    }
}
