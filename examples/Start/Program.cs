using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.Loader;
using System.Xml.Linq;
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.PluginDatastore;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using SoldeVik.Algorithms.Core.Geometry;
using SoldeVik.Algorithms.Core.Tools.PolygonFromPoints;
using SoldeVik.TelroDor.Geoprocessing.Tools.SplitPolylines;
using SoldeVik.TelroDor.Logging;
using AlgorithmPoint = SoldeVik.Algorithms.Core.Geometry.Point;

namespace TelroDor.Examples.Start
{
    /// <summary>
    /// Starts one part the way its user or host does: `Start &lt;part&gt; &lt;input&gt;` (README, "Run each part").
    /// For a hosted part (001, 005, 007) it does the host's part and no more; for a library (002, 003, 006) it makes one call.
    /// </summary>
    internal static partial class Program
    {
        private static int Main(string[] args)
        {
            switch (args.FirstOrDefault())
            {
                case "001" when args.Length == 3: Catalog(args[1], args[2]); break;
                case "002" when args.Length == 2: Logging(args[1]); break;
                case "003" when args.Length == 2: Algorithms(args[1]); break;
                case "006" when args.Length == 2: Geoprocessing(args[1]); break;
                case "007" when args.Length == 2: Gpx(args[1]); break;
#if TOOLS_VIEW_LANDED
                case "005" when args.Length == 2: AddIn(args[1]); break;
#endif
                default:
                    Console.Error.WriteLine("usage: Start 001 <ribbon database .xml> <command id> | 002 <line> | 003 <points file> | 005 <control, dock pane, pane or command id> | 006 <polyline .json> | 007 <.gpx file>");
                    return 1;
            }
            return 0;
        }

        // The host reads an add-in's manifest, installed beside the program, and loads the assembly it names.
        private static (XDocument Daml, Assembly Assembly) Manifest(string part)
        {
            var daml = XDocument.Load(Path.Combine(AppContext.BaseDirectory, part, "Config.daml"));
            return (daml, Assembly.Load(Path.GetFileNameWithoutExtension((string)daml.Root.Attribute("defaultAssembly"))));
        }

        // Loading 001's configuration resolves the WPF types its overrides return, 005's tool Items the Visibility their
        // view models hold, its dock panes the Control their content is. WPF isn't on this machine, as for the tests: those names resolve to empty types, and nothing of WPF is run.
        private static void ResolveWpfToEmptyTypes() => AssemblyLoadContext.Default.Resolving += (context, name) =>
        {
            string[] types = name.Name switch
            {
                "PresentationCore" => new[] { "System.Windows.Media.ImageSource" },
                "PresentationFramework" => new[] { "System.Windows.FrameworkElement", "System.Windows.Window", "System.Windows.Controls.Control" },
                _ => null
            };
            if (types == null)
                return null;
            var builder = new PersistedAssemblyBuilder(new AssemblyName(name.Name) { Version = name.Version }, typeof(object).Assembly);
            var module = builder.DefineDynamicModule(name.Name);
            foreach (var type in types)
                module.DefineType(type, TypeAttributes.Public | TypeAttributes.Abstract).CreateType();
            if (name.Name == "PresentationCore")
                module.DefineEnum("System.Windows.Visibility", TypeAttributes.Public, typeof(int)).CreateType();
            var stream = new MemoryStream();
            builder.Save(stream);
            stream.Position = 0;
            return context.LoadFromStream(stream);
        };

        // 001 <ribbon database .xml> <command id>: the host starts the configuration and its module, then calls
        // the configuration's overrides that need no window.
        private static void Catalog(string ribbonDatabase, string commandId)
        {
            ResolveWpfToEmptyTypes();
            var (daml, assembly) = Manifest("001");
            ConfigurationManager configuration = FrameworkApplication.LoadAddIn(daml, assembly);
            object Call(string name, params object[] args) =>
                typeof(ConfigurationManager).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(configuration, args);

            string moduleId = (string)daml.Root.Descendants(daml.Root.Name.Namespace + "insertModule").First().Attribute("id");
            Console.WriteLine($"module {moduleId}: {FrameworkApplication.FindModule(moduleId)?.GetType().FullName}");
            Console.WriteLine($"ApplicationName: {Call("get_ApplicationName")}");
            var database = XDocument.Load(ribbonDatabase);
            Call("OnUpdateDatabase", database);
            Console.WriteLine($"OnUpdateDatabase:{Environment.NewLine}{database}");
            Console.WriteLine($"OnCanExecuteCommand({commandId}): {Call("OnCanExecuteCommand", commandId, "esri_core_module")}");
        }

        private sealed class LoggerParameters : ILoggerParameters
        {
            public string CompanyName => "SoldeVik";
            public string ModuleName => "TelroDor Start";
            public string LogsFolder => Path.Combine(CompanyName, "TelroDor", "Logs");
            public string LogFileName => "TelroDor_Start";
            public string RegistryKey => @"Software\SoldeVik\TelroDor\General\Behavior";
            public string EnabledValueName => "EnableLog";
            public bool Debug => false;
        }

        // 002 <line>: initialise logging and write the line; the log files are printed where logging is on.
        private static void Logging(string line)
        {
            Logger.Initialize(new LoggerParameters());
            Logger.Info("{0}", line);
            string folder = Logger.GetLogFolder();
            Console.WriteLine($"logging enabled: {Logger.IsLoggingEnabled}, log folder: {folder}");
            foreach (var file in Directory.Exists(folder) ? Directory.GetFiles(folder) : Array.Empty<string>())
                using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                    Console.WriteLine($"{file}:{Environment.NewLine}{reader.ReadToEnd()}");
        }

        // 003 <points file, "x y" a line>: the polygon through the points (PolygonFromPointsAlgorithm).
        private static void Algorithms(string pointsFile)
        {
            var points = File.ReadLines(pointsFile).Where(l => l.Trim().Length > 0)
                .Select(l => l.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray())
                .Select(xy => new AlgorithmPoint(xy[0], xy[1])).ToList();
            using var algorithm = new PolygonFromPointsAlgorithm();
            algorithm.Initialize(new PolygonFromPointsParameters());
            algorithm.SetPointsCount(points.Count);
            algorithm.AddGeometries(points);
            Console.WriteLine($"Process: {algorithm.Process()}");
            foreach (var polygon in algorithm.GetResult())
                Console.WriteLine($"polygon {polygon}area {polygon.GetArea()}");
        }

        // 006 <polyline .json>: the script toolbox hands the polyline, as the host's JSON, to the splitter and reads the pieces.
        private static void Geoprocessing(string jsonFile)
        {
            foreach (var piece in ChangeDirectionSegmentsSplitter.Process(File.ReadAllText(jsonFile), false) ?? Array.Empty<string>())
                Console.WriteLine(piece);
        }

        // 007 <.gpx file>: the host creates the plug-in datasource the manifest declares, opens the file with it,
        // then lists its tables and reads each table's rows.
        private static void Gpx(string gpxFile)
        {
            var (daml, assembly) = Manifest("007");
            var ns = daml.Root.Name.Namespace;
            var component = daml.Root.Descendants(ns + "updateCategory").Where(c => (string)c.Attribute("refID") == "esri_customDatasource")
                .Elements(ns + "insertComponent").Single();
            string className = (string)component.Attribute("className");
            var type = assembly.GetType(className) ?? assembly.GetType($"{daml.Root.Attribute("defaultNamespace")?.Value}.{className}", true);
            var datasource = (PluginDatasourceTemplate)Activator.CreateInstance(type);

            datasource.Open(new Uri(Path.GetFullPath(gpxFile)));
            var names = datasource.GetTableNames();
            Console.WriteLine($"{component.Attribute("id")?.Value}: {names.Count} table(s)");
            foreach (var name in names)
            {
                var table = datasource.OpenTable(name);
                Console.WriteLine($"{name} ({table.GetShapeType()}): {string.Join(", ", table.GetFields().Select(f => f.Name))}");
                var cursor = table.Search(new QueryFilter());
                while (cursor.MoveNext())
                    Console.WriteLine("  " + string.Join(", ", cursor.GetCurrentRow().Values.Select(v =>
                        v is ArcGIS.Core.Geometry.Geometry g ? GeometryEngine.Instance.ExportToJson(JsonExportFlags.jsonExportDefaults, g) : v)));
            }
            datasource.Close();
        }
    }
}
