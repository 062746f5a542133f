/*
 * Builds the options page for coordinate export from three parameters: an output spatial
 * reference, an XY coordinate format and the fields to export. The constructor wraps each
 * parameter in its own selector view model and registers it as a sub-page. It also tags the
 * spatial reference and field selectors with the statistics property they report changes under.
 * Completeness and error text are then gathered from those selector view models.
 */
using System;
using System.Linq;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.Tools.ExportCoordinates
{
    public sealed class OptionsViewModel : ParameterPageViewModel
    {
        #region Constructors

        public OptionsViewModel(
          IMapHolder mapSource,
          SpatialReferenceParameter outputSpatialReferenceParameter,
          EnumValueParameter<XyConvertMode> xyCoordFormatParameter,
          ISelectedFieldsParameter fieldsParameter)
          : base(outputSpatialReferenceParameter, xyCoordFormatParameter, fieldsParameter)
        {
            _title = Resources.ExportCoordinatesOptionsTitle;
            this.OutputSpatialReferenceParam = outputSpatialReferenceParameter;
            this.XYCoordFormatParam = xyCoordFormatParameter;
            this.FieldsParam = fieldsParameter;

            var outputSelector = new SpatialReferenceSelectorViewModel(this.OutputSpatialReferenceParam, mapSource);
            outputSelector.ChangedByStatisticsProperty = StatisticsPropertyType.OutputSpatialReferenceChangedBy;
            this.OutputSpatialReferenceControlVM = outputSelector;
            this.AddSubPage(this.OutputSpatialReferenceControlVM);

            this.XYCoordFormatVM = new EnumSelectorViewModel<XyConvertMode>(this.XYCoordFormatParam);
            this.AddSubPage(this.XYCoordFormatVM);

            var selector = new FieldsSelectorViewModel(fieldsParameter, true);
            selector.ChangedByStatisticsProperty = StatisticsPropertyType.FieldsToExportChangedBy;
            this.FieldsVM = selector;
            this.AddSubPage(this.FieldsVM);
        }

        #endregion Constructors

        #region Properties

        private SpatialReferenceParameter OutputSpatialReferenceParam { get; }
        public SpatialReferenceSelectorViewModel OutputSpatialReferenceControlVM { get; }

        private EnumValueParameter<XyConvertMode> XYCoordFormatParam { get; }
        public EnumSelectorViewModel<XyConvertMode> XYCoordFormatVM { get; }

        public IParameter FieldsParam { get; }
        public FieldsSelectorViewModel FieldsVM { get; }

        #endregion

        #region Public Overrides

        /// <summary>
        /// The spatial reference check reads Enabled from the parameter, while the format check
        /// reads it from the selector view model. The fields selector has no such escape and must
        /// be complete in every case.
        /// </summary>
        public override bool Complete
        {
            get
            {
                return base.Complete
                    && (!this.OutputSpatialReferenceParam.Enabled || this.OutputSpatialReferenceControlVM.Complete)
                    && (!this.XYCoordFormatVM.Enabled || this.XYCoordFormatVM.Complete)
                    && this.FieldsVM.Complete;
            }
        }

        public override string Error
        {
            get
            {
                var lineBreak = Environment.NewLine;

                // A message is taken only when its parameter is marked required. A null or
                // non-required parameter contributes null, which the filter below drops.
                string[] validationMsgs = new[]
                {
          this.FieldsParam?.IsRequired == true
            ? this.FieldsVM.Error
            : null,
          this.OutputSpatialReferenceParam?.IsRequired == true
            ? this.OutputSpatialReferenceControlVM.Error
            : null,
          this.XYCoordFormatParam?.IsRequired == true
            ? this.XYCoordFormatVM.Error
            : null
                };

                // Null and empty entries are removed before joining. For example, when only the
                // fields selector reports an error, the result is that text alone, with no stray
                // line breaks.
                return string.Join(lineBreak, validationMsgs.Where((string e) => !string.IsNullOrEmpty(e)));
            }
        }

        #endregion
    }
}
