#if TOOLS_VIEW_LANDED
using System;
using System.Linq;
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Framework;

namespace TelroDor.Examples.Start
{
    internal static partial class Program
    {
        // 005 <control, dock pane, pane or command id>: the host loads the add-in from its manifest (it creates and initialises each module and
        // registers the buttons, tools and galleries), then clicks the control (a tool becomes the current tool), activates the
        // dock pane or creates the pane, or runs the command a module hands back for that id (a tool's registered name): the
        // command is refused without a licence.
        private static void AddIn(string controlId)
        {
            ResolveWpfToEmptyTypes();
            var (daml, assembly) = Manifest("005");
            FrameworkApplication.LoadAddIn(daml, assembly);
            foreach (string moduleId in daml.Root.Descendants(daml.Root.Name.Namespace + "insertModule").Select(m => (string)m.Attribute("id")))
                Console.WriteLine($"module {moduleId}: {FrameworkApplication.FindModule(moduleId)?.GetType().FullName}");

            var ns = daml.Root.Name.Namespace;
            var declared = daml.Root.Descendants().FirstOrDefault(e => (string)e.Attribute("id") == controlId);
            IPlugInWrapper control = FrameworkApplication.GetPlugInWrapper(controlId);
            if (control != null)
            {
                UpToWpf(controlId, () =>
                {
                    Console.WriteLine($"{control.ID}: {control.Caption}, enabled {control.Enabled}");
                    if (!control.Enabled || declared?.Name == ns + "dynamicMenu")
                        return; // the host doesn't click a disabled control; a dynamic menu's click is handed an item's index: none here
                    control.Execute(null);
                    Console.WriteLine($"{control.ID} clicked, licensed: {SoldeVik.TelroDor.LicenseManager.IsLicensed()}"
                        + (FrameworkApplication.CurrentTool is string tool ? $", current tool {tool}" : ""));
                });
                return;
            }
            // A dock pane is activated by its id (DockPaneManager.Find), a pane created by its id (as 001 does); the host then shows its content.
            if (declared?.Name == ns + "dockPane")
            {
                UpToWpf(controlId, () =>
                {
                    var dockPane = FrameworkApplication.DockPaneManager.Find(controlId);
                    dockPane.Activate();
                    Console.WriteLine($"{controlId}: {dockPane.GetType().FullName} activated, visible {dockPane.IsVisible}");
                    Console.WriteLine($"{controlId} shown: {Content(dockPane)}");
                });
                return;
            }
            if (declared?.Name == ns + "pane")
            {
                UpToWpf(controlId, () =>
                {
                    var pane = FrameworkApplication.Panes.Create(controlId, new CIMGenericView());
                    Console.WriteLine($"{controlId}: {pane.GetType().FullName} created, caption {pane.Caption}");
                    Console.WriteLine($"{controlId} shown: {Content(pane)}");
                });
                return;
            }
            // Not a declared control: the host asks the modules for the command (TelroDorModule runs the tool Item registered under that name).
            Func<System.Threading.Tasks.Task> command = FrameworkApplication.ExecuteCommand(controlId);
            if (command == null)
            {
                Console.WriteLine(declared == null ? $"{controlId}: not declared" : $"{controlId}: a {declared.Name.LocalName}, which the example doesn't start");
                return;
            }
            Console.WriteLine($"{controlId}: {command.Target?.GetType().FullName}");
            command().GetAwaiter().GetResult();
            Console.WriteLine($"{controlId} run, licensed: {SoldeVik.TelroDor.LicenseManager.IsLicensed()}");
        }

        // The view the host shows (WPF: read by name, the example references no WPF assembly).
        private static string Content(object pane) => pane.GetType().GetProperty("Content").GetValue(pane)?.GetType().FullName;

        // WPF isn't on this machine: a step that needs a WPF type (a view, an image, a cursor) stops there, and the example says where.
        private static void UpToWpf(string id, Action step)
        {
            try
            {
                step();
            }
            catch (Exception e) when (e.GetBaseException() is TypeLoadException or System.IO.FileNotFoundException)
            {
                var wpf = e.GetBaseException();
                Console.WriteLine($"{id}: stops in {wpf.TargetSite?.DeclaringType?.FullName}.{wpf.TargetSite?.Name}: {wpf.Message}");
            }
        }
    }
}
#endif
