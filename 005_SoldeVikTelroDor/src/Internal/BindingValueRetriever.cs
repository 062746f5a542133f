/*
 * Turns an item into the value a search compares against. When a Binding was supplied, that
 * binding is evaluated on every item. Otherwise a getter for the stored path is built per runtime
 * type and kept in a dictionary, so items of the same type reuse it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
using SoldeVik.TelroDor.UI.View;

namespace SoldeVik.TelroDor.Internal;

internal sealed class BindingValueRetriever : IValueRetriever
{
    private string _path;
    private Binding _binding;
    private Dictionary<Type, Func<object, object>> _funcCache;

    internal BindingValueRetriever(string path, Binding binding)
    {
        _path = path;
        _binding = binding;
        _funcCache = new();
    }

    public object GetValue(object item)
    {
        // A null item yields null without looking up or building a getter.
        return item is not null ? GetFunc(item)(item) : null;
    }

    private Func<object, object> GetFunc(object obj)
    {
        var binding = _binding;
        if (binding is not null)
        {
            return item => BoundValueElement.GetValue(item, binding);
        }
        if (obj is null) return null;
        var type = obj.GetType();
        // A missing entry and a stored null are both treated as absent and rebuilt.
        if (!_funcCache.TryGetValue(type, out var result) || result is null)
        {
            _funcCache[type] = result = BoundValueElement.GetValueFunc(type, _path);
        }
        return result;
    }
}
