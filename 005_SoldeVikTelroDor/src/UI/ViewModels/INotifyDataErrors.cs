/*
 * Declares a hook that signals changed validation errors for a named property.
 */
namespace SoldeVik.TelroDor.UI.ViewModels
{
    public interface INotifyDataErrors
    {
        void OnErrorsChanged(string propertyName = "");
    }
}
