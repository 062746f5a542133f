/*
 * Declares a property bag that describes a wrapped component through ICustomTypeDescriptor, gives
 * string-keyed access to its properties and raises property-change events and two child events.
 * Also declares a culture provider.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace SoldeVik.TelroDor.Internal
{
    internal interface IPropertyBag : ICustomTypeDescriptor, INotifyPropertyChanged, IItemChangeNotifier, IProgressNotifier
    {
        object Component { get; set; }

        object this[string propertyName] { get; set; }

        void SubscribeToProperties();
    }

    internal interface IItemChangeNotifier
    {
        event EventHandler<ErrorEventArgs> ChildChanged;
    }

    internal interface IProgressNotifier
    {
        event EventHandler<ErrorEventArgs2> ChildStateChanged;
    }

    internal interface ICultureInfoProvider
    {
        CultureInfo Culture { get; }
    }
}
