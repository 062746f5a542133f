/*
 * Gives subclasses an explicit IDisposable whose Dispose only calls the overridable Release hook,
 * which does nothing by default.
 */
using ArcGIS.Core.Data.Exceptions;
using SoldeVik.TelroDor.Objects.Geometry;
using System;

namespace SoldeVik.TelroDor.Internal;

internal abstract class DisposableBase : IDisposable
{
    void IDisposable.Dispose()
    {
        Release();
    }

    protected virtual void Release() { }
    protected virtual void Initialize() { }
}
