/*
 * Disposable base for wrappers around one value set at construction, exposed explicitly through
 * IValueWrapper and to subclasses through Value.
 */
using ArcGIS.Core.Data.Exceptions;
using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal abstract class ValueHolder<T0> : DisposableBase, IValueWrapper<T0>, IEntity
{
    protected readonly T0 value;

    protected ValueHolder(T0 value)
    {
        this.value = value;
    }

    T0 IValueWrapper<T0>.Value => value;

    protected T0 Value => value;
}
