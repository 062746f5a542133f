/*
 * Presents an attribute whose value is a collection as a list of child view models, built lazily.
 * Value and ToString each call SharedHolder476.ddjh(this) while _value is null, then return or
 * format the cached list. LoadValue fills that list by wrapping each item from
 * SharedHolder479.ddjn(this) through SharedHolder482.Create2.
 */
using System.Collections.Generic;
using System.Linq;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels.IdentifyPro
{
    public class AttributeListViewModel : GeometryAttributeViewModel
    {
        private List<GeometryAttributeViewModel> _value;
        public AttributeListViewModel(IInfoItem attribute) : base(attribute)
        {
        }

        /// <summary>
        /// The cast throws InvalidCastException if the model's value is non-null but not a
        /// List&lt;IInfoItem&gt;.
        /// </summary>
        internal List<IInfoItem> Attributes => (List<IInfoItem>)SharedHolder475.GetValue(Model);

        public override object Value
        {
            get
            {
                // The body always returns, so the loop runs at most once and acts as a null check.
                while (_value == null)
                {
                    SharedHolder476.ddjh(this);
                    return _value;
                }

                return _value;
            }
        }

        public bool IsGeometry { get; set; }
        public bool IsExpanded { get; set; }
        public string FlashDescription
        {
            get
            {
                if (SharedHolder475.GetValue(Model) is PointInfoList)
                {
                    return SharedHolder478.ddjl();
                }

                // Polylines and polygons share one text, and any other value gives an empty
                // string.
                if (SharedHolder475.GetValue(Model) is PolylineInfoList || SharedHolder475.GetValue(Model) is PolygonEntryList)
                {
                    return SharedHolder477.ddjj();
                }

                return "";
            }
        }

        public override string ToString()
        {
            while (_value == null)
            {
                SharedHolder476.ddjh(this);
                // Each child becomes the view model name, a fixed text and the child's text, and
                // the entries are joined with the separator.
                return Slot087.coos(SingletonHolder1805.GetSeparator(), _value.Select((x) => SingletonHolder1305.Join2(SharedHolder480.GetViewModelName(this), StringResourceDecoder.Decrypt("", 57799), SingletonHolder1745.ToText(x))));
            }

            return Slot087.coos(SingletonHolder1805.GetSeparator(), _value.Select((x) => SingletonHolder1305.Join2(SharedHolder480.GetViewModelName(this), StringResourceDecoder.Decrypt("", 57799), SingletonHolder1745.ToText(x))));
        }

        internal void LoadValue()
        {
            // ToList builds the wrappers once, so later reads reuse the same child view models.
            _value = SharedHolder479.ddjn(this).Select((x) => SharedHolder482.Create2(x)).ToList();
        }
    }
}
