using System;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.UI.ViewModels.SmartCatalog;

/// <summary>
/// Represents an operation that can be executed by the CatalogPanel
/// </summary>
public class Operation
{
    /// <summary>
    /// Gets or sets the name/description of the operation
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Gets or sets the async action to execute
    /// </summary>
    public Func<ICancelTracker, Task> Action { get; set; }
}
