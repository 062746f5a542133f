/*
 * Defines two option pages, each built on ParameterPageViewModel. The data options page shows
 * three boolean toggles, for copying domains, subtypes and attachments. The output dataset page
 * edits spatial reference, alias and configuration keyword. Each page passes its parameters to the
 * base page and registers one control view model per parameter through AddControlViewModel. The
 * output dataset page also routes statistics subscriptions to its spatial reference control, joins
 * its controls' errors into one message and disposes those controls.
 */
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework.Events;
using System;
using System.Linq;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.ViewModels.Pages;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
    public class DataOptionsPageViewModel : ParameterPageViewModel
    {
        /// <summary>
        /// Each boolean parameter gets its own BooleanControlViewModel. All three are also handed
        /// to the base page.
        /// </summary>
        public DataOptionsPageViewModel(Parameters.IBooleanParameter copyDomainsParameter,
                                        Parameters.IBooleanParameter copySubtypesParameter,
                                        Parameters.IBooleanParameter copyAttachmentsParameter) :
                    base(copyDomainsParameter, copySubtypesParameter, copyAttachmentsParameter)
        {
            _title = Statistics.OptionsiTitle;

            CopyDomainsParameter = copyDomainsParameter;
            CopyDomainsVM = new BooleanControlViewModel(CopyDomainsParameter);

            CopySubtypesParameter = copySubtypesParameter;
            CopySubtypesVM = new BooleanControlViewModel(CopySubtypesParameter);

            CopyAttachmentsParameter = copyAttachmentsParameter;
            CopyAttachmentsVM = new BooleanControlViewModel(CopyAttachmentsParameter);

            // Registered with the base page in the order domains, subtypes, attachments.
            AddControlViewModel(CopyDomainsVM);
            AddControlViewModel(CopySubtypesVM);
            AddControlViewModel(CopyAttachmentsVM);
        }

        public Parameters.IBooleanParameter CopyDomainsParameter { get; }
        public BooleanControlViewModel CopyDomainsVM { get; }
        public Parameters.IBooleanParameter CopySubtypesParameter { get; }
        public BooleanControlViewModel CopySubtypesVM { get; }
        public Parameters.IBooleanParameter CopyAttachmentsParameter { get; }
        public BooleanControlViewModel CopyAttachmentsVM { get; }
    }

    public class OutputDatasetOptionsPageViewModel : ParameterPageViewModel
    {
        /// <summary>
        /// mapSource is used only to build the spatial reference control.
        /// </summary>
        public OutputDatasetOptionsPageViewModel(Objects.IMapSource mapSource,
                                                 StringValueParameter aliasParameter,
                                                 CollectionParameter configKeywordParameter,
                                                 CoordinateSystemParameter spatialRefParameter) :
                base(aliasParameter, configKeywordParameter, spatialRefParameter)
        {
            _title = Statistics.OutputDatasetTitle;

            AliasParameter = aliasParameter;
            ConfigKeywordParameter = configKeywordParameter;
            SpatialReferenceParameter = spatialRefParameter;

            // Uses the same statistics tag as the GPX import page's spatial reference control.
            SpatialReferenceControlVM = new SpatialReferenceControlViewModel(mapSource, spatialRefParameter)
            {
                StatisticsProperty = StatisticsPropertyType.OutputSpatialReferenceChangedBy
            };
            
            AliasVM = new StringControlViewModel(AliasParameter);

            // The configuration keyword is a CollectionParameter but is edited through a
            // StringControlViewModel.
            ConfigKeywordVM = new StringControlViewModel(ConfigKeywordParameter);

            AddControlViewModel(SpatialReferenceControlVM);
            AddControlViewModel(AliasVM);
            AddControlViewModel(ConfigKeywordVM);
        }

        /// <summary>
        /// These parameter properties are private. The Error getter reads their HasValidated flags.
        /// </summary>
        StringValueParameter AliasParameter { get; }
        public StringControlViewModel AliasVM { get; }
        
        CollectionParameter ConfigKeywordParameter { get; }
        public StringControlViewModel ConfigKeywordVM { get; }

        CoordinateSystemParameter SpatialReferenceParameter { get; }
        public SpatialReferenceControlViewModel SpatialReferenceControlVM { get; }

        /// <summary>
        /// Has no backing delegate: handlers attach straight to the spatial reference control.
        /// Subscribers therefore receive only that control's statistics events, not any from the
        /// alias or keyword controls.
        /// </summary>
        public override event EventHandler<StatEventArgs> StatisticsPropertyChanged
        {
            add { SpatialReferenceControlVM.StatisticsPropertyChanged += value; }
            remove { SpatialReferenceControlVM.StatisticsPropertyChanged -= value; }
        }

        public override string Error
        {
            get
            {
                // SpatialReferenceErrorLabel is included whatever the validation state. Each
                // control error counts only once its parameter has validated. A null parameter or
                // control adds a null entry.
                var errors = new[]
                {
                    SpatialReferenceErrorLabel,
                    SpatialReferenceParameter?.HasValidated == true ? SpatialReferenceControlVM?.Error : null,
                    AliasParameter?.HasValidated == true ? AliasVM?.Error : null,
                    ConfigKeywordParameter?.HasValidated == true ? ConfigKeywordVM?.Error : null
                };

                // Null and empty entries are dropped. Example: empty label, spatial reference
                // error "A", alias not yet validated, keyword error "B" gives "A", a newline, then
                // "B". With no errors the result is "".
                return string.Join(Environment.NewLine, errors.Where(e => !string.IsNullOrEmpty(e)));
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Only the three control view models are disposed here, on the first explicit dispose.
            // The parameters are not disposed by this page.
            if (!IsDisposed && disposing)
            {
                SpatialReferenceControlVM?.Dispose();
                AliasVM?.Dispose();
                ConfigKeywordVM?.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
