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
            TooltipHeading = goTo.Name;
            Tooltip = goTo.Description;
            LargeImage = goTo.LargeImage;
            SmallImage = goTo.SmallImage;
            ToolName = goTo.Name;
            Condition = ConditionId;
            goTo.StateChanged += OnEnabledChanged;
        }

        public override bool IsEnabled => goTo.CanExecute;

        protected async override Task Invoke()
        {
            StatisticsManager.IncreaseValue(ToolName, StatisticsPropertyType.Click);

            try
            {
                await goTo.Go();
            }
            catch (System.Exception ex)
            {
                Module.Instance.ShowError(ex.Message, Resources.ErrorCaption);
            }
            finally
            {
                StatisticsManager.CommitProperties(ToolName, false);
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
