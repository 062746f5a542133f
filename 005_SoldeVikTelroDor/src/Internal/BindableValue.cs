/*
 * Visit casts the visited object to T and keeps it as StoredValue for subclasses.
 */
namespace SoldeVik.TelroDor.Internal;

internal abstract class BindableValue<T> : IObjectVisitor
{
    protected BindableValue()
    {
    }

    void IObjectVisitor.Visit(object owner)
    {
        StoredValue = (T)owner;
    }

    protected T StoredValue
    {
        get;
        private set;
    }
}
