/*
 * Wraps another object and exposes its properties by name, through an indexer and a custom type
 * descriptor, with change notification.
 */
using System.ComponentModel;

namespace SoldeVik.TelroDor.Configurator
{
    public interface IDynamicObject : INotifyPropertyChanged, ICustomTypeDescriptor, IDynamicPropertyContainer, IDynamicObjectBase
    {
        object WrappedObject { get; set; }

        object this[string propertyName] { get; set; }

        void SetDefaults();
    }
}
