using System.ComponentModel;

namespace SoldeVik.TelroDor.Parameters;

public interface IObservableParameter : INotifyPropertyChanged
{
}
