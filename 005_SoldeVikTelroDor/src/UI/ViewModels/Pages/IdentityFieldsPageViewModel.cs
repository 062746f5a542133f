/*
 * Presents two string parameters that name the source and overlay identity fields, each with an
 * enabled flag and a command that clears its name. The enabled flags read and write the base's
 * linking state for each parameter, and the names go through GetValue and WriteValue. Every setter
 * checks mutability first and then raises its own change notification. Complete adds a rule to the
 * base check: each enabled field must have a non-empty name. Both parameters are also registered
 * with the base under the names of the properties that expose them.
 */
using System.Windows.Input;

using SoldeVik.TelroDor.Tools.Overlay;
using SoldeVik.TelroDor.Tools.Parameters;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
    public sealed class IdentityFieldsPageViewModel : 
        ParameterPageViewModel
    {
        private readonly StringValueParameter _sourceIdFieldNameParameter;
        private readonly StringValueParameter _overlayIdFieldNameParameter;
        private readonly ICommand _clearSourceIdCommand;
        private readonly ICommand _clearOverlayIdCommand;
        private StringValueParameter SourceIdFieldNameParameter
        {
            get { return _sourceIdFieldNameParameter; }
        }

        private StringValueParameter OverlayIdFieldNameParameter
        {
            get { return _overlayIdFieldNameParameter; }
        }

        public IdentityFieldsPageViewModel(
            StringValueParameter sourceIdFieldNameParameter,
            StringValueParameter overlayIdFieldNameParameter) :
            base(sourceIdFieldNameParameter, overlayIdFieldNameParameter)
        {
            _title = ResourceStrings.IdentityOverlayParametersPageViewModelTitle;
            _sourceIdFieldNameParameter = sourceIdFieldNameParameter;
            _overlayIdFieldNameParameter = overlayIdFieldNameParameter;
            // Clearing goes through the property setter, so it gets the same mutability check and
            // change notification as entering an empty name by hand.
            _clearSourceIdCommand = CreateCommand((object _) => SourceIdFieldName = string.Empty);
            _clearOverlayIdCommand = CreateCommand((object _) => OverlayIdFieldName = string.Empty);
            // The nameof keys tie each registration to the property exposing that parameter, so
            // renaming a property keeps the two in step.
            AddProperty(nameof(OverlayIdFieldName), OverlayIdFieldNameParameter);
            AddProperty(nameof(SourceIdFieldName), SourceIdFieldNameParameter);
        }

        public override bool Complete
        {
            get
            {
                // A disabled field never blocks completion; for example, SourceIdFieldEnabled true
                // with SourceIdFieldName "" yields false, while the same empty name with the flag
                // off passes.
                return
                    base.Complete &&
                    (!SourceIdFieldEnabled || !string.IsNullOrEmpty(SourceIdFieldName)) &&
                    (!OverlayIdFieldEnabled || !string.IsNullOrEmpty(OverlayIdFieldName));
            }
        }

        public bool SourceIdFieldEnabled
        {
            get
            {
                var sourceIdFieldParameter = SourceIdFieldNameParameter;
                // A missing parameter reads as disabled, so it is skipped by the Complete rule.
                if (sourceIdFieldParameter is null)
                    return false;
                return TestNeedsLinking(sourceIdFieldParameter);
            }
            set
            {
                // There is no comparison with the current state, so every assignment raises a
                // notification, even one that repeats the value.
                VerifyPropertyMutatable(nameof(SourceIdFieldEnabled));
                SetNeedsLinking(SourceIdFieldNameParameter, value);
                NotifyPropertyChanged(nameof(SourceIdFieldEnabled));
            }
        }

        public string SourceIdFieldName
        {
            get
            {
                var sourceIdFieldParameter = SourceIdFieldNameParameter;
                // A missing parameter reads as a null name, which string.IsNullOrEmpty in Complete
                // treats the same as an empty one.
                if (sourceIdFieldParameter is null)
                    return null;
                return GetValue(sourceIdFieldParameter);
            }
            set
            {
                VerifyPropertyMutatable(nameof(SourceIdFieldName));
                WriteValue(SourceIdFieldNameParameter, value);
                NotifyPropertyChanged(nameof(SourceIdFieldName));
            }
        }
        public bool OverlayIdFieldEnabled
        {
            get
            {
                var overlayIdFieldParameter = OverlayIdFieldNameParameter;
                if (overlayIdFieldParameter is null)
                    return false;
                // This uses the same linking test as the source field, applied to the overlay
                // parameter.
                return TestNeedsLinking(overlayIdFieldParameter);
            }
            set
            {
                VerifyPropertyMutatable(nameof(OverlayIdFieldEnabled));
                SetNeedsLinking(OverlayIdFieldNameParameter, value);
                NotifyPropertyChanged(nameof(OverlayIdFieldEnabled));
            }
        }

        public string OverlayIdFieldName
        {
            get
            {
                var overlayIdFieldParameter = OverlayIdFieldNameParameter;
                if (overlayIdFieldParameter is null)
                    return null;
                return GetValue(overlayIdFieldParameter);
            }
            set
            {
                // An empty string written here is what ClearOverlayIdCommand uses to reset the
                // name.
                VerifyPropertyMutatable(nameof(OverlayIdFieldName));
                WriteValue(OverlayIdFieldNameParameter, value);
                NotifyPropertyChanged(nameof(OverlayIdFieldName));
            }
        }
        public ICommand ClearSourceIdCommand
        {
            get { return _clearSourceIdCommand; }
        }
        public ICommand ClearOverlayIdCommand
        {
            get { return _clearOverlayIdCommand; }
        }
    }
}
