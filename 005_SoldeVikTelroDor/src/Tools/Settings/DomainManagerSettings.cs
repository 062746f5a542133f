using System.Collections.Generic;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Tools.Settings
{
    /// <summary>
    /// The domain manager's recent databases, as its available databases list keeps them in the registry.
    /// </summary>
    internal static class DomainManagerSettings
    {
        public static IEnumerable<string> GetWorkspacePaths() => RegistryHelper.ReadStringList(
            string.Join("\\", new[] { ToolCustomizer.GeneralRegistryPath, AvailableDatabasesViewModel.DomainManagerName }),
            AvailableDatabasesViewModel.FileRegistryValuePrefix);
    }
}
