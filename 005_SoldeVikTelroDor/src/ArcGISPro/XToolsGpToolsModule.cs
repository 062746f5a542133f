/*
 * Add-in module that subscribes to project-opened events when the host loads it. When a project
 * opens, it activates a framework state and then tries to activate the license. On unload it
 * writes registry data through the package importer, drops the subscription and logs the start and
 * end of that work. LoggerParameters supplies fixed logging settings.
 */
using System;
using System.Threading.Tasks;
using ArcGIS.Desktop.Core.Events;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Logging;

namespace SoldeVik.TelroDor.ArcGISPro
{
    /// <summary>
    /// Represents the XTools module implementation.
    /// </summary>
    public sealed class XToolsGpToolsModule : Module
    {
        /// <summary>
        /// Logging settings returned as constants; Debug is always false.
        /// </summary>
        internal class LoggerParameters : ILoggerParameters
        {
            public string CompanyName => "LORVIVIO";
            public string ModuleName => "XToolsGPTools";
            public string LogsFolder => @"NorroRa\ArcGISPro";
            public string LogFileName => "CalrenexETLGuiPro_.log";
            public string RegistryKey => @"VisualStudio";
            public string EnabledValueName => "XToolsGPToolsLoggingEnabled";
            public bool Debug => false;
        }

        // Called by the host once, when it loads the module; Unregister (from Uninitialize) undoes it.
        protected override bool Initialize()
        {
            ProjectOpenedEvent.Subscribe(module_ProjectFinalize);
            return true;
        }

        private void Unregister() => ProjectOpenedEvent.Unsubscribe(module_ProjectFinalize);

        protected override void Uninitialize()
        {
            try
            {
                Log.Information($"Uninitializing {this.GetType().Name}...");

                // The registry write comes before unsubscribing. If it throws, Unregister is
                // skipped and the error is logged as fatal, while the finally block still logs
                // completion.
                PackageImporter.Instance.WriteRegistry();
                this.Unregister();
            }
            catch (Exception e)
            {
                Log.Fatal(e, $"Uninitialized {this.GetType().Name} with error");
            }
            finally
            {
                Log.Information($"Uninitialized {this.GetType().Name}...");
            }
        }

        /// <summary>
        /// Declared async void because it is an event handler. State activation runs on the
        /// QueuedTask worker, and any failure there is swallowed so that CheckLicense still runs
        /// afterward.
        /// </summary>
        async void module_ProjectFinalize(ProjectEventArgs e)
        {
            try
            {
                var stateId = "TempXToolsGPTools";
                await QueuedTask.Run(() => FrameworkApplication.State.Activate(stateId), TaskCreationOptions.None);
            }
            catch { }

            CheckLicense();
        }

        private void CheckLicense()
        {
            LicenseManager manager = LicenseManager.Instance;
            // Does nothing when there is no manager, no license info, or the license is already
            // activated. Errors thrown by Activate are ignored.
            if (manager?.LicenseInfo == null)
                return;
            if (manager.IsActivated)
                return;

            try
            {
                manager.Activate();
            }
            catch { }
        }
    }
}
