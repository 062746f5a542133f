/*
 * Page view model that collects the optional output settings: an alias, a configuration keyword
 * and an output coordinate system. The constructor wraps each parameter in its own child view
 * model and registers it with BindChildViewModel. The page's statistics event is routed straight
 * to the spatial reference selector. Error merges the page's own error with the errors of children
 * whose parameters are enabled.
 */
using System;
using System.Linq;
using SoldeVik.TelroDor.Utilities;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public class OutputDatasetOptionsViewModel : ParameterPageViewModel
    {
        #region Statistics changed event

        /// <summary>
        /// Handlers are attached to the selector rather than stored here, so subscribers receive
        /// only the selector's statistics changes.
        /// </summary>
        public override event EventHandler<StatEventArgs> StatisticsPropertyChanged
        {
            add => SpatialReferenceControlVM.StatisticsPropertyChanged += value;
            remove => SpatialReferenceControlVM.StatisticsPropertyChanged -= value;
        }

        #endregion

        public OutputDatasetOptionsViewModel(IMapHolder mapSource, FieldParameter aliasParameter,
            DictionaryParameter configKeywordParameter, SpatialReferenceParameter spatialRefParameter)
            : base(new IParameter[] { aliasParameter, configKeywordParameter, spatialRefParameter })
        {
            _title = Strings.ParmPageTitleOptionalParm;
            AliasParameter = aliasParameter;
            ConfigKeywordParameter = configKeywordParameter;
            SpatialReferenceParameter = spatialRefParameter;
            AliasVM = new StringViewModel(AliasParameter);
            BindChildViewModel(AliasVM);
            ConfigKeywordVM = new StringViewModel(ConfigKeywordParameter);
            BindChildViewModel(ConfigKeywordVM);
            // Statistics changes raised by this selector are tagged as
            // OutputSpatialReferenceChangedBy, and RestrictToAZGCS is switched off for it.
            SpatialReferenceControlVM = new SpatialReferenceSelectorViewModel(SpatialReferenceParameter, mapSource)
                                            {
                                                RestrictToAZGCS = false,
                                                StatisticsChanged = StatisticsPropertyType.OutputSpatialReferenceChangedBy,
                                                Caption = Strings.ParmOutputCoordinateSystem
                                            };
            BindChildViewModel(SpatialReferenceControlVM);
        }

        private FieldParameter AliasParameter { get; }
        public StringViewModel AliasVM { get; }
        private DictionaryParameter ConfigKeywordParameter { get; }
        public StringViewModel ConfigKeywordVM { get; }
        private SpatialReferenceParameter SpatialReferenceParameter { get; }
        public SpatialReferenceSelectorViewModel SpatialReferenceControlVM { get; }

        public override string Error
        {
            get
            {
                // A child's error counts only when its parameter is enabled. A null parameter or
                // child yields null. Example: base.Error empty, alias enabled with error "X", the
                // other two disabled gives { "", null, "X", null }.
                string[] errors = new[] { base.Error,
                                          SpatialReferenceParameter?.Enabled == true ? SpatialReferenceControlVM?.Error : null,
                                          AliasParameter?.Enabled == true ? AliasVM?.Error : null,
                                          ConfigKeywordParameter?.Enabled == true ? ConfigKeywordVM?.Error : null };
                // Null and empty entries are dropped so no blank lines appear. When nothing
                // remains, the result is an empty string; the example above gives "X".
                return string.Join(Environment.NewLine, errors.Where(e => !string.IsNullOrEmpty(e)));
            }
        }
    }
}
