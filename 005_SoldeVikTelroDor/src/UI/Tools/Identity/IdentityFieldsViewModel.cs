/*
 * A parameter page that edits two field-name parameters, one for the source ID and one for the
 * overlay ID, each of which can be switched on or off through its AddField flag. The view-model
 * keeps no state of its own: every property reads and writes the FieldParameter objects directly.
 * When either parameter's host changes, that parameter is revalidated. Complete combines the base
 * result with a rule that each enabled field needs a non-empty name. Dispose detaches the
 * host-change handlers.
 */
using System.Windows.Input;
using ArcGIS.Desktop.Framework;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.Tools.Identity
{
    public sealed class IdentityFieldsViewModel : ParameterPageViewModel
    {
        private FieldParameter SourceIdFieldNameParameter { get; }
        private FieldParameter OverlayIdFieldNameParameter { get; }

        /// <summary>
        /// Both parameters are also given to the base page as its parameter list, besides being
        /// kept here for the typed properties.
        /// </summary>
        public IdentityFieldsViewModel(FieldParameter sourceIdFieldNameParameter, FieldParameter overlayIdFieldNameParameter)
            : base(new IParameter[] { sourceIdFieldNameParameter, overlayIdFieldNameParameter })
        {
            _title = "Fields";
            SourceIdFieldNameParameter = sourceIdFieldNameParameter;
            // The event source holds a reference to this page through the handler, so Dispose must
            // remove it again.
            SourceIdFieldNameParameter.HostChanged += SourceIdFieldNameParam_DependencyParameterChanged;
            OverlayIdFieldNameParameter = overlayIdFieldNameParameter;
            OverlayIdFieldNameParameter.HostChanged += OverlayIdFieldNameParam_DependencyParameterChanged;
            // Clearing goes through the property setter, so change notification fires; Complete
            // treats the empty string the same as null.
            ClearSourceIdCommand = new RelayCommand(_ => SourceIdFieldName = string.Empty);
            ClearOverlayIdCommand = new RelayCommand(_ => OverlayIdFieldName = string.Empty);
            // The keys are the property names below and must stay in step with them if a property
            // is renamed.
            AddValidation("SourceIdFieldName", SourceIdFieldNameParameter);
            AddValidation("OverlayIdFieldName", OverlayIdFieldNameParameter);
        }

        /// <summary>
        /// As an async void handler, an exception from Validate would otherwise escape to the
        /// caller's context, so the empty catch discards it.
        /// </summary>
        private async void SourceIdFieldNameParam_DependencyParameterChanged(IParameter parameter)
        {
            try
            {
                await SourceIdFieldNameParameter.Validate();
            }
            catch
            {
            }
        }

        private async void OverlayIdFieldNameParam_DependencyParameterChanged(IParameter parameter)
        {
            try
            {
                await OverlayIdFieldNameParameter.Validate();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Example: source enabled with "" gives false; source disabled and overlay enabled with
        /// "ID" gives true; both disabled gives whatever base.Complete gives.
        /// </summary>
        public override bool Complete
        {
            get
            {
                if (!base.Complete)
                {
                    return false;
                }

                if (SourceIdFieldEnabled && string.IsNullOrEmpty(SourceIdFieldName))
                {
                    return false;
                }

                if (!OverlayIdFieldEnabled)
                {
                    return true;
                }

                return !string.IsNullOrEmpty(OverlayIdFieldName);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The check stops a second call or finalizer-path call from detaching handlers;
            // base.Dispose still runs every time.
            if (!IsDisposed && disposing)
            {
                SourceIdFieldNameParameter.HostChanged -= SourceIdFieldNameParam_DependencyParameterChanged;
                OverlayIdFieldNameParameter.HostChanged -= OverlayIdFieldNameParam_DependencyParameterChanged;
            }

            base.Dispose(disposing);
        }

        public bool SourceIdFieldEnabled
        {
            get
            {
                FieldParameter parameter = SourceIdFieldNameParameter;
                // With no parameter, the field reads as disabled rather than throwing.
                if (parameter == null)
                {
                    return false;
                }

                return parameter.AddField;
            }
            set
            {
                // An empty property name tells bindings that every property changed, so Complete
                // and the name fields refresh along with this flag.
                OnPropertyChanging("");
                SourceIdFieldNameParameter.AddField = value;
                OnPropertyChanged("");
            }
        }

        public string SourceIdFieldName
        {
            get
            {
                FieldParameter parameter = SourceIdFieldNameParameter;
                if (parameter == null)
                {
                    return null;
                }

                return parameter.Value;
            }
            set
            {
                OnPropertyChanging("");
                SourceIdFieldNameParameter.Value = value;
                OnPropertyChanged("");
            }
        }

        public bool OverlayIdFieldEnabled
        {
            get
            {
                FieldParameter parameter = OverlayIdFieldNameParameter;
                if (parameter == null)
                {
                    return false;
                }

                return parameter.AddField;
            }
            set
            {
                OnPropertyChanging("");
                OverlayIdFieldNameParameter.AddField = value;
                OnPropertyChanged("");
            }
        }

        public string OverlayIdFieldName
        {
            get
            {
                FieldParameter parameter = OverlayIdFieldNameParameter;
                if (parameter == null)
                {
                    return null;
                }

                return parameter.Value;
            }
            set
            {
                OnPropertyChanging("");
                OverlayIdFieldNameParameter.Value = value;
                OnPropertyChanged("");
            }
        }

        public ICommand ClearSourceIdCommand { get; }

        public ICommand ClearOverlayIdCommand { get; }
    }
}
