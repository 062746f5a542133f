namespace SoldeVik.TelroDor.Internal;

internal sealed class StoreHolder
{
    private IProgressReporter? _store;

    public IProgressReporter? Store
    {
        get
        {
            return _store;
        }
        set
        {
            _store = value;
        }
    }
}
