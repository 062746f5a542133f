/*
 * Exposes two enum-valued import parameters, Z handling and placemark filtering, to the options
 * page as simple true/false properties for check-box style binding. Both parameters are passed to
 * the base page and kept as fields. Each bool property reads as true for exactly one enum member
 * and writes one of two members back, wrapping the write in changing and changed notifications.
 */
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Parameters;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Editing;
using System.Windows;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Layouts;
using System.Linq.Expressions;
using ArcGIS.Desktop.Framework.Contracts;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
    public sealed class KmlImportOptionsPageViewModel : ParameterPageViewModel
    {
        #region Private members

        private readonly EnumValueParameter<KeepZType> _keepZ;
        private readonly EnumValueParameter<KmlImportPlacemarksType> _placemarksFilter;

        #endregion

        #region Construcor

        public KmlImportOptionsPageViewModel(EnumValueParameter<KeepZType> keepZ, EnumValueParameter<KmlImportPlacemarksType> placemarks)
            : base(keepZ, placemarks)
        {
            _keepZ = keepZ;
            // Unlike the folders page, the title comes from a fixed resource string and not from a
            // parameter.
            _title = Strings.TitleOptions;
            _placemarksFilter = placemarks;
        }

        #endregion

        #region Properties

        // For binding

        public EnumValueParameter<KeepZType> KeepZParameter
        {
            get { return _keepZ; }
        }

        public EnumValueParameter<KmlImportPlacemarksType> PlacemarksFilterParameter
        {
            get { return _placemarksFilter; }
        }

        public bool KeepZ
        {
            get
            {
                // Any value other than KEEP_Z reads as false, including enum members that the
                // setter never writes.
                return (_keepZ.Value == KeepZType.KEEP_Z);
            }
            set
            {
                OnPropertyChanging(() => KeepZ);
                // Setting true stores KEEP_Z and setting false stores FLATTEM, so a round trip
                // through this property can change any other starting value.
                _keepZ.Value = (value == true ? KeepZType.KEEP_Z : KeepZType.FLATTEM);
                OnPropertyChanged(() => KeepZ);
            }
        }

        public bool VisiblePlacemarksOnly
        {
            get
            {
                return (_placemarksFilter.Value == KmlImportPlacemarksType.VISIBLE_PLACEMARKS_ONLY);
            }
            set
            {
                OnPropertyChanging(() => VisiblePlacemarksOnly);
                // Setting false always selects ALL_PLACEMARKS, so only those two filter values can
                // be reached through this property.
                _placemarksFilter.Value = (value == true ? KmlImportPlacemarksType.VISIBLE_PLACEMARKS_ONLY : KmlImportPlacemarksType.ALL_PLACEMARKS);
                OnPropertyChanged(() => VisiblePlacemarksOnly);
            }
        }
        #endregion

    }
}
