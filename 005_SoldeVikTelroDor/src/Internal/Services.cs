using System;
using System.Collections.Concurrent;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The add-in's shared services: one instance of each kind, made on first use (the geoprocessing result messenger).
/// </summary>
internal sealed class Services
{
    private readonly ConcurrentDictionary<Type, object> _services = new ConcurrentDictionary<Type, object>();

    public static Services Current { get; } = new Services();

    public T Get<T>() where T : class, new() => (T)_services.GetOrAdd(typeof(T), _ => new T());
}
