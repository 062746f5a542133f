/*
 * Button base that also mirrors its command's IsChecked, copying it at construction and again on
 * each matching PropertyChanged raised by the command.
 */
using ArcGIS.Desktop.Framework.Contracts;

namespace SoldeVik.TelroDor.Internal;

internal abstract class CheckableItemButton<T0> : ItemButton<T0> where T0 : ICommandDescriptor, new()
{
    protected CheckableItemButton()
    {
        UpdateChecked();
        item.PropertyChanged += OnPropertyChanged;
    }

    private void OnPropertyChanged(object _, System.ComponentModel.PropertyChangedEventArgs args)
    {
        // A null or empty property name means all properties changed, so it also triggers a
        // refresh.
        if (string.IsNullOrEmpty(args.PropertyName) || args.PropertyName == nameof(ICommandDescriptor.IsChecked))
        {
            UpdateChecked();
        }
    }

    private void UpdateChecked()
    {
        IsChecked = item.IsChecked;
    }
}
