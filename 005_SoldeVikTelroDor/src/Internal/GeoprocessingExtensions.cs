using System;
using System.ComponentModel;
using System.Globalization;

namespace SoldeVik.TelroDor.Internal
{
    internal interface IPropertyBag : ICustomTypeDescriptor, INotifyPropertyChanged, IItemChangeNotifier, IProgressNotifier
    {
        object Data { get; set; }

        object this[string propertyName] { get; set; }

        void SubscribeToProperties();
    }

    internal interface IItemChangeNotifier
    {
        event EventHandler<ErrorEventArgs> ItemChanged;
    }

    internal interface IProgressNotifier
    {
        event EventHandler<ErrorEventArgs2> Progressed;
    }

    internal interface ICultureInfoProvider
    {
        CultureInfo Culture { get; }
    }
}
