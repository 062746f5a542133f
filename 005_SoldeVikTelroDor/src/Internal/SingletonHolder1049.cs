using System.Windows.Threading;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// An element's dispatcher.
/// </summary>
internal static class SingletonHolder1049
{
    public static Dispatcher dijq(DispatcherObject element) => element.Dispatcher;
}
