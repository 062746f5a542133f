/*
 * Wraps a single point-category enum parameter in an enum control child view model, and exposes
 * the chosen category as PointType.
 */
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
    public sealed class ExportCoordinatesPointTypePageViewModel : ParameterPageViewModel
    {
        private readonly EnumValueControlViewModel<ExportPointCategory> _pointTypeParameterVM;
        private readonly EnumValueParameter<ExportPointCategory> _pointTypeParameter;

        public ExportCoordinatesPointTypePageViewModel(EnumValueParameter<ExportPointCategory> pointTypeParameter) : base(pointTypeParameter)
        {
            _pointTypeParameter = pointTypeParameter;

            _pointTypeParameterVM = new EnumValueControlViewModel<ExportPointCategory>(pointTypeParameter);
            AddChildViewModel(_pointTypeParameterVM);
        }
        /// <summary>
        /// Reading PointType yields None when there is no parameter. Setting it raises Changing and
        /// Changed around SetValue every time, with no equality check, so assigning the current
        /// value still notifies.
        /// </summary>
        public ExportPointCategory PointType
        {
            get { return PointTypeParameter?.Value ?? ExportPointCategory.None; }
            set
            {
                RaisePropertyChanging(nameof(PointType));
                PointTypeParameter.SetValue(value);
                RaisePropertyChanged(nameof(PointType));
            }
        }

        /// <summary>
        /// The child control is bound to the same parameter that PointType reads and writes.
        /// </summary>
        public EnumValueControlViewModel<ExportPointCategory> PointTypeParameterVM { get { return _pointTypeParameterVM; } }
        private EnumValueParameter<ExportPointCategory> PointTypeParameter { get { return _pointTypeParameter; } }
    }
}
