using System;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common.Commands;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.UI.Tools.LayerProperties;

/// <summary>
/// Make all features in each selected layer selectable.
/// </summary>
public sealed class MakeAllSelectableItem : BaseCommandItem
{
    private readonly LayerEventTracker _model;

    /// <summary>
    /// Initializes a new instance of the <see cref="MakeAllSelectableItem"/> class.
    /// </summary>
    public MakeAllSelectableItem()
    {
        _model = XtSingleton<LayerEventTracker>.Instance;
        ID = nameof(MakeAllSelectableItem);
        _model.StateChanged += (_, _) =>
        {
            OnPropertyChanged(nameof(IsEnabled));
        };
    }

    /// <summary>
    /// Gets a value indicating whether this item is enabled.
    /// </summary>
    public override bool IsEnabled => _model.IsReady;

    /// <summary>
    /// Invoke the action.
    /// </summary>
    protected override async Task Invoke()
    {
        SingletonHolder2255.RecordStart(ID, StatisticsPropertyType.Click);
        try
        {
            await _model.RefreshAsync();
        }
        finally
        {
            SingletonHolder2265.RecordEnd(ID, false, Array.Empty<StatisticsPropertyType>());
        }
    }
}
