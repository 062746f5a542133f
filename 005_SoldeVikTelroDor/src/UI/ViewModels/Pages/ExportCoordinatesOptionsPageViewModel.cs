/*
 * Builds the options page of the coordinate-export wizard from three parameters: the output
 * coordinate system, the X,Y value format and the fields to export. The constructor wraps each
 * parameter in its own control view model and registers the three as children of the page.
 * Complete and Error then combine the base page state with each child's state, so a child only
 * affects the page while its parameter or control is enabled or reports itself invalid. Dispose
 * releases the three child view models before handing off to the base class.
 */
using System.Collections.Generic;
using System.Linq;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Objects;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
    public sealed class ExportCoordinatesOptionsPageViewModel : ParameterPageViewModel
    {
        private readonly IToolParameter _fieldsParam;
        private readonly FieldsPageViewModel _fieldsPageVM;
        private readonly SpatialReferenceControlViewModel _outputSpatialReferenceVM;
        private readonly CoordinateSystemParameter _outputSpatialReferenceParam;
        private readonly EnumValueControlViewModel<XyConvertMode> _xyCoordFormatVM;
        private readonly EnumValueParameter<XyConvertMode> _xyCoordFormatParam;

        /// <summary>
        /// The same three parameters go both to the base page and to the child view models built
        /// here, so the page and its controls work on the same parameter objects.
        /// </summary>
        public ExportCoordinatesOptionsPageViewModel(IMapSource mapSource, CoordinateSystemParameter outputSpatialReferenceParam, EnumValueParameter<XyConvertMode> xyCoordFormatParam, IToolParameter fieldsParam) : base(outputSpatialReferenceParam, xyCoordFormatParam, fieldsParam)
        {
            _title = "Options";

            _fieldsParam = fieldsParam;

            // Both flags are true, so the fields page is asked to add and keep additional fields.
            // Its property changes are then registered under FieldsToExportChangedBy.
            FieldsPageViewModel fieldsPageVM = fieldsParam.CreateFieldsPageViewModel(addAdditional: true, keepAdditional: true);
            fieldsPageVM.MakePropertyChangedObservable(StatisticsPropertyType.FieldsToExportChangedBy);
            // RemoveGeometryVMs is set before the view model is stored and added as a child.
            fieldsPageVM.RemoveGeometryVMs = true;
            _fieldsPageVM = fieldsPageVM;

            _outputSpatialReferenceParam = outputSpatialReferenceParam;

            SpatialReferenceControlViewModel spatialReferenceVM = new SpatialReferenceControlViewModel(mapSource, _outputSpatialReferenceParam);
            spatialReferenceVM.MakePropertyChangedObservable(StatisticsPropertyType.OutputSpatialReferenceChangedBy);
            _outputSpatialReferenceVM = spatialReferenceVM;

            _xyCoordFormatParam = xyCoordFormatParam;

            EnumValueControlViewModel<XyConvertMode> xyCoordFormatVM = new EnumValueControlViewModel<XyConvertMode>(xyCoordFormatParam);
            _xyCoordFormatVM = xyCoordFormatVM;

            // Children are added in this order: spatial reference, X,Y format, fields.
            AddChildViewModel(_outputSpatialReferenceVM);
            AddChildViewModel(_xyCoordFormatVM);
            AddChildViewModel(_fieldsPageVM);
        }

        public IToolParameter FieldsParam { get { return _fieldsParam; } }
        public FieldsPageViewModel FieldsVM { get { return _fieldsPageVM; } }
        public SpatialReferenceControlViewModel OutputSpatialReferenceControlVM { get { return _outputSpatialReferenceVM; } }
        private CoordinateSystemParameter OutputSpatialReferenceParam { get { return _outputSpatialReferenceParam; } }

        /// <summary>
        /// How to format X,Y values in the output table
        /// </summary>
        public EnumValueControlViewModel<XyConvertMode> XYCoordFormatVM { get { return _xyCoordFormatVM; } }
        private EnumValueParameter<XyConvertMode> XYCoordFormatParam { get { return _xyCoordFormatParam; } }

        /// <summary>
        /// A disabled spatial reference parameter or a disabled X,Y format control counts as
        /// satisfied whatever its validity. The fields view model must always be valid. For
        /// example, with the coordinate system disabled, the page is complete when the base page is
        /// complete, the X,Y control is valid or disabled, and the fields are valid.
        /// </summary>
        public override bool Complete
        {
            get
            {
                return
                    base.Complete &&
                    (!OutputSpatialReferenceParam.IsEnabled || OutputSpatialReferenceControlVM.IsValid) &&
                    (!XYCoordFormatVM.IsEnabled || XYCoordFormatVM.IsValid) &&
                    FieldsVM.IsValid;
            }
        }

        public override string Error
        {
            get
            {
                // Each child error is used only when its parameter reports IsInvalid. The base
                // error is always included.
                List<string> errs = new List<string>()
                {
                    base.Error,
                    FieldsParam.If(o => o.IsInvalid).Then(o => FieldsVM.Error),
                    OutputSpatialReferenceParam.If(o => o.IsInvalid).Then(o => OutputSpatialReferenceControlVM.Error),
                    XYCoordFormatParam.If(o => o.IsInvalid).Then(o => XYCoordFormatVM.Error)
                };

                // Blank and whitespace entries are dropped before joining, so a page with no
                // problems yields an empty string. Two invalid children give their two messages on
                // separate lines.
                return string.Join(System.Environment.NewLine, errs.Where(e => !string.IsNullOrWhiteSpace(e)));
            }
        }

        /// <summary>
        /// Children are disposed only on an explicit dispose while _isDisposed is still unset. The
        /// null-conditional calls skip any child that is absent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_isDisposed && disposing)
            {
                _fieldsPageVM?.Dispose();
                _outputSpatialReferenceVM?.Dispose();
                _xyCoordFormatVM?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
