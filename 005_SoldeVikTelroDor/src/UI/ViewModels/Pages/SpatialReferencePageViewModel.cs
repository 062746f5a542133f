/*
 * Hosts a SpatialReferenceControlViewModel built from a map source and a coordinate system
 * parameter, registers it as a child model and exposes it as the view's data context. Error and
 * Warning are taken from that control, and completeness requires both an active page and a
 * complete control.
 */
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Objects;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
    public class SpatialReferencePageViewModel : ParameterPageViewModel
    {
        #region Fields

        private readonly SpatialReferenceControlViewModel _spatialReferenceControl;

        #endregion
        #region Constructors

        public SpatialReferencePageViewModel(IMapSource mapSource, CoordinateSystemParameter parameter)
            : base(parameter)
        {
            _spatialReferenceControl = new SpatialReferenceControlViewModel(mapSource, this.Parameter as CoordinateSystemParameter);

            AddChildModel(_spatialReferenceControl);
        }

        #endregion
        #region Properties

        public override ControlViewModelBase DataContextViewModel => _spatialReferenceControl;

        #endregion
        #region Overrides of ControlViewModelBase

        protected override void Dispose(bool disposing)
        {
            // The control is disposed only when disposing explicitly and not already disposed,
            // then the base cleanup runs.
            if (!IsDisposed && disposing)
            {
                if (_spatialReferenceControl != null)
                    _spatialReferenceControl.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion
        #region Overrides of ParameterPageViewModelBase

        public override string Error => _spatialReferenceControl.Error;

        public override string Warning => _spatialReferenceControl.Warning;

        public override bool Complete => IsActive && _spatialReferenceControl.Complete;

        #endregion
    }
}
