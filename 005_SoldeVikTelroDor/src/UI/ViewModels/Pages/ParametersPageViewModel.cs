/*
 * Wraps a ParametersParameter in a page whose content is a ParametersSelectorViewModel, registered
 * as a child model. Error, Warning and Complete all come from the selector, and the parameter's
 * Validated event re-raises Error and Warning so bindings reread them after each validation.
 * Changes to ShowWarnings are pushed down to the selector so both hide or show warnings together.
 */
using SoldeVik.TelroDor.Geoprocessing;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.Parameters;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
    public class ParametersPageViewModel<ParamsType> : ParameterPageViewModel
        where ParamsType : struct
    {
        private readonly ParametersSelectorViewModel<ParamsType> _parametersSelectorViewModel;

        public ParametersPageViewModel(ParametersParameter<ParamsType> parametersParameter)
            : base(parametersParameter)
        {
            _parametersSelectorViewModel = new ParametersSelectorViewModel<ParamsType>(this.Parameter as ParametersParameter<ParamsType>);

            AddChildModel(this.ParametersSelectorViewModel);

            ((ToolParameter2)this.Parameter).Validated += ParametersPageViewModel_Validated;
        }

        private void ParametersPageViewModel_Validated(Parameters.IToolParameter parameter, Validation.IValidationResult validationResult)
        {
            RaisePropertyChanged(nameof(Error));
            RaisePropertyChanged(nameof(Warning));
        }

        public ParametersSelectorViewModel<ParamsType> ParametersSelectorViewModel => _parametersSelectorViewModel;

        protected override void OnShowWarningsChanged()
        {
            this.ParametersSelectorViewModel.ShowWarnings = this.ShowWarnings;
        }

        public override string Error => this.ParametersSelectorViewModel.Error;

        public override string Warning
        {
            get 
            {
                // When warnings are hidden the page reports an empty warning even if the selector
                // holds one.
                if (!this.ShowWarnings)
                    return string.Empty;

                return this.ParametersSelectorViewModel.Warning;
            }
        }

        public override bool Complete
        {
            get
            {
                // An inactive page is never complete, whatever the selector reports.
                if (!IsActive)
                    return false;

                return this.ParametersSelectorViewModel.Complete;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The selector is disposed only on an explicit dispose and only if this page is not
            // already disposed, before the base class runs its own cleanup.
            if (!IsDisposed && disposing)
            {
                var viewModel = this.ParametersSelectorViewModel;

                if (viewModel != null)
                    viewModel.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
