/*
 * Command item tied to the shared MapViewStateWatcher instance: it is enabled while the watcher
 * reports IsActive, relays the watcher's StateChanged events as property-change notifications, and
 * on invoke counts a click, awaits ExecuteAsync, then commits the statistics.
 */
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common.Commands;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.UI.Tools.LayerProperties
{
	public sealed class MakeSelectionEditableItem : BaseCommandItem
	{
		private readonly MapViewStateWatcher selectableCounter;

		public MakeSelectionEditableItem()
		{
			selectableCounter = XtSingleton<MapViewStateWatcher>.Instance;
			// The subscription lets the item re-raise a property change whenever the shared
			// watcher's state changes, so bindings re-read it.
			selectableCounter.StateChanged += OnSelectableCounterStateChanged;
			ID = nameof(MakeSelectionEditableItem);
			Caption = StringResourceDecoder.Decode("", 63055);
			Description = StringResourceDecoder.Decode("", 63055);
		}

		public override bool IsEnabled => selectableCounter.IsActive;

		private void OnSelectableCounterStateChanged(object sender, System.EventArgs e)
			=> OnPropertyChanged(StringResourceDecoder.Decode("", 57881));

		protected override async Task Invoke()
		{
			StatisticsManager.IncreaseValue(ID, StatisticsPropertyType.Click);

			try
			{
				await selectableCounter.ExecuteAsync();
			}
			finally
			{
				StatisticsManager.CommitProperties(ID, false, System.Array.Empty<StatisticsPropertyType>());
			}
		}
	}
}
