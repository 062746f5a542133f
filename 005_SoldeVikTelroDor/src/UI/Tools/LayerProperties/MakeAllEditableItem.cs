using System;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common.Commands;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.UI.Tools.LayerProperties;

/// <summary>
/// Make all features in each selected layer editable.
/// </summary>
public sealed class MakeAllEditableItem : BaseCommandItem
{
    private readonly LayerStateWatcher _model;

    /// <summary>
    /// Initializes a new instance of the <see cref="MakeAllEditableItem"/> class.
    /// </summary>
    public MakeAllEditableItem()
    {
        _model = XtSingleton<LayerStateWatcher>.Instance;
        ID = nameof(MakeAllEditableItem);
        _model.StateChanged += (_, _) =>
        {
            OnPropertyChanged(nameof(IsEnabled));
        };
    }

    /// <summary>
    /// Gets a value indicating whether this item is enabled.
    /// </summary>
    public override bool IsEnabled => _model.IsActive;

    /// <summary>
    /// Invoke the action.
    /// </summary>
    protected override async Task Invoke()
    {
        SingletonHolder2255.RecordStart(ID, StatisticsPropertyType.Click);
        try
        {
            await _model.ExecuteAsync();
        }
        finally
        {
            SingletonHolder2265.RecordEnd(ID, false, Array.Empty<StatisticsPropertyType>());
        }
    }
}
