/*
 * Hosts a StringControlViewModel for a string parameter, registering it as a child model and as
 * the view's data context. The autocomplete list, clear-text button and select-all-on-focus
 * settings pass straight through to that control, as do Error and Warning, while completeness is
 * judged from the parameter itself rather than the control.
 */
using System.Collections.Generic;

using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Parameters;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
    public class StringPageViewModel : ParameterPageViewModel
    {
        #region Fields

        private readonly StringControlViewModel _stringControl;

        #endregion
        #region Constructors

        public StringPageViewModel(StringValueParameter stringValueParameter)
            : base(stringValueParameter)
        {
            _stringControl = new StringControlViewModel(stringValueParameter);

            AddChildModel(_stringControl);
        }

        #endregion
        #region Properties

        public IReadOnlyList<string> AutoCompleteList 
        {
            get => _stringControl.AutoCompleteList;
            set => _stringControl.AutoCompleteList = value;
        }

        public override string Error => _stringControl.Error;

        public override string Warning => _stringControl.Warning;

        public override bool Complete
        {
            get
            {
                if (!IsActive)
                    return false;

                // Example: an active page is complete if the parameter is null or not Required; a
                // Required parameter counts only when IsEmpty is false, so an empty required value
                // blocks completion.
                var enumParam = this.Parameter;

                return enumParam == null ||
                       enumParam.ParameterType != ParameterType.Required ||
                       !enumParam.IsEmpty;
            }
        }

        public bool ShowClearTextButton
        {
            get => _stringControl.ShowClearTextButton;
            set => _stringControl.ShowClearTextButton = value;
        }

        public bool SelectAllOnFocus 
        {
            get => _stringControl.SelectAllOnFocus;
            set => _stringControl.SelectAllOnFocus = value;
        }
        
        public override ControlViewModelBase DataContextViewModel => _stringControl;

        #endregion
        #region Overrides of ControlViewModelBase

        protected override void Dispose(bool disposing)
        {
            // The control is disposed only on an explicit dispose and only if this page is not
            // already disposed, before the base cleanup.
            if (!IsDisposed && disposing)
            {
                if (_stringControl != null)
                    _stringControl.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
