#if TOOLS_VIEW_LANDED
using System;
using System.Linq;
using ArcGIS.Desktop.Framework;

namespace TelroDor.Examples.Start
{
    internal static partial class Program
    {
        // 005 <control or command id>: the host loads the add-in from its manifest (it creates and initialises each module and
        // registers the buttons, tools and galleries), then clicks the control, or runs the command a module hands back for
        // that id (a tool's registered name): the command is refused without a licence.
        private static void AddIn(string controlId)
        {
            ResolveWpfToEmptyTypes();
            var (daml, assembly) = Manifest("005");
            FrameworkApplication.LoadAddIn(daml, assembly);
            foreach (string moduleId in daml.Root.Descendants(daml.Root.Name.Namespace + "insertModule").Select(m => (string)m.Attribute("id")))
                Console.WriteLine($"module {moduleId}: {FrameworkApplication.FindModule(moduleId)?.GetType().FullName}");

            IPlugInWrapper control = FrameworkApplication.GetPlugInWrapper(controlId);
            if (control != null)
            {
                Console.WriteLine($"{control.ID}: {control.Caption}, enabled {control.Enabled}");
                control.Execute(null);
                Console.WriteLine($"{control.ID} clicked, licensed: {SoldeVik.TelroDor.LicenseManager.IsLicensed()}");
                return;
            }
            // Not a declared control: the host asks the modules for the command (TelroDorModule runs the tool Item registered under that name).
            Func<System.Threading.Tasks.Task> command = FrameworkApplication.ExecuteCommand(controlId);
            if (command == null)
            {
                Console.WriteLine($"{controlId}: not declared");
                return;
            }
            Console.WriteLine($"{controlId}: {command.Target?.GetType().FullName}");
            command().GetAwaiter().GetResult();
            Console.WriteLine($"{controlId} run, licensed: {SoldeVik.TelroDor.LicenseManager.IsLicensed()}");
        }
    }
}
#endif
