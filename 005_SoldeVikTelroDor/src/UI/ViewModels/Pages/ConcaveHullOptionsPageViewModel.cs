/*
 * Presents a single holes-policy enum parameter as a boolean property, mapping true to ALLOW_HOLES
 * and false to DONT_ALLOW_HOLES. It exposes the parameter's display name and description for the
 * view, and takes its page title from a resource string.
 */
using JetBrains.Annotations;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
    public sealed class ConcaveHullOptionsPageViewModel : ParameterPageViewModel
    {
        private readonly EnumValueParameter<HolesPolicy> _allowHolesParameter;

        [UsedImplicitly]
        public ConcaveHullOptionsPageViewModel(EnumValueParameter<HolesPolicy> allowHolesParameter) : base(allowHolesParameter)
        {
            _allowHolesParameter = allowHolesParameter;
            _title = ConcaveHullResources.OptionsHeader;
        }

        [UsedImplicitly]
        public bool AllowHoles
        {
            get
            {
                // Any value other than ALLOW_HOLES reads as false, so no backing field is kept and
                // the getter always reflects the parameter.
                return _allowHolesParameter.Value == HolesPolicy.ALLOW_HOLES;
            }
            set
            {
                // The changing and changed notifications wrap the parameter write so bindings
                // refresh around the new value.
                NotifyPropertyChanging(nameof(AllowHoles));
                _allowHolesParameter.Value = value ? HolesPolicy.ALLOW_HOLES : HolesPolicy.DONT_ALLOW_HOLES;
                NotifyPropertyChanged(nameof(AllowHoles));
            }
        }

        [UsedImplicitly]
        public string AllowHolesDisplayName => _allowHolesParameter.GetDisplayName();

        [UsedImplicitly]
        public string AllowHolesDescription => _allowHolesParameter.GetDescription();
    }
}
