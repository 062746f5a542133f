/*
 * Exposes a tool of type T as a command item and copies the tool's name and description onto it.
 * IsEnabled forwards the tool's CanExecute, and the tool's StateChanged event raises
 * PropertyChanged for IsEnabled so that bindings refresh. Invoke counts the click, awaits the
 * tool's Go and then commits the statistics.
 */
using System.Threading.Tasks;

using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.GoTo
{
    public abstract class GoToBaseItem<T> : BaseCommandItem where T : AsyncToolBase, new()
    {
        private const string ConditionId = "CONDITION_ID";
        private const string UpdatedPropertyName = "PROPERTY_NAME";

        private readonly T goTo = Utilities.XtSingleton<T>.Instance;

        public GoToBaseItem()
        {
            Caption = goTo.Name;
            Description = goTo.Description;
            Name = goTo.Name;
            ID = goTo.Name;
            // Dispose removes this handler again; otherwise the tool's event would keep a
            // reference to this item.
            goTo.StateChanged += OnEnabledChanged;
        }

        public override bool IsEnabled => goTo.CanExecute;

        protected async override Task Invoke()
        {
            StatisticsManager.IncreaseValue(Name, StatisticsPropertyType.Click);

            try
            {
                await goTo.Go();
            }
            catch (System.Exception ex)
            {
                // Failures from Go are shown as an error message instead of propagating to the
                // caller.
                UIUtils.Messager.ShowError(UIUtils.Messager.Owner, ex.Message, UIUtils.Messager.ErrorCaption);
            }
            finally
            {
                StatisticsManager.CommitProperties(Name, false);
            }
        }

        protected override void Dispose()
        {
            goTo.StateChanged -= OnEnabledChanged;
            base.Dispose();
        }

        private void OnEnabledChanged(object sender, System.EventArgs e)
        {
            OnPropertyChanged(nameof(IsEnabled));
        }
    }
}
