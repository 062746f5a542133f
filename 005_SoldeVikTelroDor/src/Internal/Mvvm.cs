using System.Windows.Input;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.ArcGISPro.Buttons
{
    // A button's command over its Item type (SoldeVikModuleButtons): runs the Item while it is enabled.
    internal static class Mvvm
    {
        public static ICommand GetCommand<T0>() where T0 : ICommandDescriptor, new()
        {
            var item = new T0();
            return new RelayCommand2(_ => item.Execute(), _ => item.IsEnabled);
        }
    }
}
