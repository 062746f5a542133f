/*
 * Immutable pair of an arbitrary key and its display text, both set once in the constructor.
 */
namespace SoldeVik.TelroDor.UI.ViewModels.IdentifyPro
{
    public class KeyValueViewModel : BaseViewModel
    {
        public KeyValueViewModel(object key, string value)
        {
            Key = key;
            Value = value;
        }

        public object Key { get; }
        public string Value { get; }
    }



}
