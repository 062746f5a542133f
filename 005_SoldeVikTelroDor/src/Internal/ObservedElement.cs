/*
 * Re-raises change notifications from the ChangeNotifier held in WrappedValue as its own
 * ValueChanged event. When WrappedValue changes, the property callback moves the ViewModelChanged
 * subscription from the old notifier to the new one, so only the current value is listened to.
 */
using System;
using System.Windows;

namespace SoldeVik.TelroDor.Internal;

internal sealed class ObservedElement : FrameworkElement
{
    public static readonly DependencyProperty WrappedValueProperty = DependencyProperty.Register(
        nameof(WrappedValue),
        typeof(ChangeNotifier),
        typeof(ObservedElement),
        new PropertyMetadata(null, OnWrappedValueChanged));

    public event EventHandler? ValueChanged;

    public ChangeNotifier WrappedValue
    {
        get => (ChangeNotifier)GetValue(WrappedValueProperty);
        set => SetValue(WrappedValueProperty, value);
    }

    private static void OnWrappedValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        ((ObservedElement)d).UpdateSubscriptions((ChangeNotifier)e.OldValue, (ChangeNotifier)e.NewValue);
    }

    private void UpdateSubscriptions(ChangeNotifier oldValue, ChangeNotifier newValue)
    {
        // The old value is null on the first assignment, so there is nothing to detach.
        if (oldValue != null)
        {
            oldValue.ViewModelChanged -= OnViewModelChanged;
        }
        if (newValue != null)
        {
            newValue.ViewModelChanged += OnViewModelChanged;
        }
    }

    /// <summary>
    /// The notifier's event args are dropped; listeners get this element as sender and empty args.
    /// </summary>
    private void OnViewModelChanged(object? sender, ChangeNotifier.ViewModelChangedEventArgs e)
    {
        ValueChanged?.Invoke(this, EventArgs.Empty);
    }
}
