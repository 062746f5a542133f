/*
 * Backs a page that edits three tool parameters (point location, output coordinate system and XY
 * conversion mode), titled with AddXYZFromTableTool's display name. Each parameter gets its own
 * control view model, which the page registers as a child. Complete and Error are worked out from
 * those controls each time they are read, so nothing is cached. Error collects messages only from
 * visible parameters, while Complete checks whether each control is required whether or not its
 * parameter is visible. The page disposes the three controls itself.
 */
using System;
using System.Linq;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Objects;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Utilities;
using SoldeVik.TelroDor.Internal;
namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
    public sealed class AddXYZOptionsPageViewModel : ParameterPageViewModel
    {
        private readonly EnumValueParameter<PointLocation> _pointLocationParameter;
        private readonly EnumValueControlViewModel<PointLocation> _pointLocationVM;
        private readonly CoordinateSystemParameter _outputSpatialReferenceParam;
        private readonly SpatialReferenceControlViewModel _outputSpatialReferenceControlVM;
        private readonly EnumValueParameter<XyConvertMode> _xyCoordFormatParameter;
        private readonly EnumValueControlViewModel<XyConvertMode> _xyCoordFormatVM;

        /// <summary>
        /// The three parameters go to the base page and are also kept here. Each control view model
        /// is created from its parameter, and only the spatial reference control is given the map
        /// source.
        /// </summary>
        public AddXYZOptionsPageViewModel(
            IMapSource mapSource,
            EnumValueParameter<PointLocation> pointLocationParameter,
            CoordinateSystemParameter outputSpatialReferenceParam,
            EnumValueParameter<XyConvertMode> xyCoordFormatParam
        ) : base(pointLocationParameter, outputSpatialReferenceParam, xyCoordFormatParam)
        {
            _title = AddXYZFromTableTool.DisplayName();
            _pointLocationParameter = pointLocationParameter;
            _pointLocationVM = _pointLocationParameter.CreateControlViewModel();
            _outputSpatialReferenceParam = outputSpatialReferenceParam;
            _outputSpatialReferenceControlVM = _outputSpatialReferenceParam.CreateControlViewModel(mapSource);
            _outputSpatialReferenceControlVM.AdditionalAffects = StatisticsPropertyType.OutputSpatialReferenceChangedBy;
            _xyCoordFormatParameter = xyCoordFormatParam;
            _xyCoordFormatVM = _xyCoordFormatParameter.CreateControlViewModel();
            AddChildViewModel(_pointLocationVM);
            AddChildViewModel(_outputSpatialReferenceControlVM);
            AddChildViewModel(_xyCoordFormatVM);
        }

        private EnumValueParameter<PointLocation> PointLocationParam => _pointLocationParameter;
        public EnumValueControlViewModel<PointLocation> PointLocationVM => _pointLocationVM;
        private CoordinateSystemParameter OutputSpatialReferenceParam => _outputSpatialReferenceParam;
        public SpatialReferenceControlViewModel OutputSpatialReferenceControlVM => _outputSpatialReferenceControlVM;
        private EnumValueParameter<XyConvertMode> XYCoordFormatParam => _xyCoordFormatParameter;
        public EnumValueControlViewModel<XyConvertMode> XYCoordFormatVM => _xyCoordFormatVM;

        /// <summary>
        /// The checks short-circuit in order: the base page's own check first, then every required
        /// control must hold a value, and a control that is not required never blocks completion.
        /// For the spatial reference, whether it is required is read from the parameter; for the
        /// other two it is read from the control view model.
        /// </summary>
        public override bool Complete
        {
            get
            {
                if (!base.Complete)
                    return false;
                if (OutputSpatialReferenceParam.IsRequired && !OutputSpatialReferenceControlVM.HasValue)
                    return false;
                if (XYCoordFormatVM.IsRequired && !XYCoordFormatVM.HasValue)
                    return false;
                return !PointLocationVM.IsRequired || PointLocationVM.HasValue;
            }
        }

        public override string Error
        {
            get
            {
                // A parameter that is null or hidden contributes null, so its control's error is
                // ignored. For example, if the point location is hidden and only the coordinate
                // format control reports an error, the result is that one message plus any base
                // error.
                var errors = new[]
                {
                    base.Error,
                    PointLocationParam?.IsVisible() == true ? PointLocationVM.Error : null,
                    OutputSpatialReferenceParam?.IsVisible() == true ? OutputSpatialReferenceControlVM.Error : null,
                    XYCoordFormatParam?.IsVisible() == true ? XYCoordFormatVM.Error : null
                };
                // Null and empty entries are dropped before joining, so a page with no errors
                // gives an empty string rather than blank lines.
                return string.Join(Environment.NewLine, errors.Where(e => !string.IsNullOrEmpty(e)));
            }
        }

        /// <summary>
        /// The child controls are disposed only on an explicit dispose and only once. base.Dispose
        /// is called in every case, including when disposing is false.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!IsDisposed && disposing)
            {
                _pointLocationVM?.Dispose();
                _outputSpatialReferenceControlVM?.Dispose();
                _xyCoordFormatVM?.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
