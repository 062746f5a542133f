/*
 * Command item tied to the shared MapViewTracker2 instance: it is enabled while the tracker
 * reports IsReady, relays its StateChanged events as property-change notifications, and on invoke
 * counts a click, awaits RefreshAsync, then commits the statistics.
 */
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common.Commands;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.UI.Tools.LayerProperties
{
	public sealed class MakeSelectionSelectableItem : BaseCommandItem
	{
		private readonly MapViewTracker2 selectableCounter;

		public MakeSelectionSelectableItem()
		{
			selectableCounter = XtSingleton<MapViewTracker2>.Instance;
			// The subscription lets the item re-raise a property change whenever the shared
			// tracker's state changes, so bindings re-read it.
			selectableCounter.StateChanged += OnSelectableCounterStateChanged;
			ID = nameof(MakeSelectionSelectableItem);
			Caption = StringResourceDecoder.Decode("", 63222);
			Description = StringResourceDecoder.Decode("", 63222);
		}

		public override bool IsEnabled => selectableCounter.IsReady;

		private void OnSelectableCounterStateChanged(object sender, System.EventArgs e)
			=> OnPropertyChanged(StringResourceDecoder.Decode("", 62035));

		protected override async Task Invoke()
		{
			StatisticsManager.IncreaseValue(ID, StatisticsPropertyType.Click);

			try
			{
				await selectableCounter.RefreshAsync();
			}
			finally
			{
				StatisticsManager.CommitProperties(ID, false, System.Array.Empty<StatisticsPropertyType>());
			}
		}
	}
}
