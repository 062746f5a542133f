/*
 * Abstract base for a captioned section of an identified object's information. Derived types
 * decide IsEditable and may change Caption and IsSupported through the protected setters.
 */
using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.UI.ViewModels.IdentifyPro
{
    public abstract class ObjectInfoViewModel : BaseViewModel
    {
        /// <summary>
        /// Gives derived sections access to the object view model that owns them.
        /// </summary>
        protected IdentifyObjectViewModel _parent;
        private string _caption;
        /// <summary>
        /// Derived classes can assign this field directly without notification; assigning through
        /// IsSupported raises change events.
        /// </summary>
        protected bool _isSupported;

        protected ObjectInfoViewModel(IdentifyObjectViewModel parent, string caption)
        {
            _parent = parent;
            _caption = caption;
        }

        public abstract bool IsEditable { get; }

        public string Caption
        {
            get => _caption;
            protected set => this.SetProperty(ref _caption, value);
        }

        public bool IsSupported
        {
            get => _isSupported;
            protected set => this.SetProperty(ref _isSupported, value);
        }
    }
}
