/*
 * An abstract base class wraps a geometry stream reader handle made from a value kind and field
 * type. It gives the handle two callbacks. The first accepts or skips an item index through the
 * optional filter. The second asks the derived class for the next byte buffer and returns that
 * buffer's pinned address. The protected read and process methods pass the filter callback into
 * each factory call. Dispose releases the handle and the pinned buffer only once.
 */
using System;

namespace SoldeVik.TelroDor.Internal;

internal abstract class GeometryStreamReader : IDisposable {
    private readonly GeometryHandle _geometryStreamReader;
    private readonly ProgressCallbackOptional _getGeometryFilter;
    /// <summary>
    /// Both callbacks are kept in fields, so the same delegate instances stay reachable for as long
    /// as this reader exists.
    /// </summary>
    private readonly GeometryHandle.ReadCallback _isNextGeometryDelegate;
    private readonly GeometryHandle.NextGeometryCallback _getNextGeometryDelegate;
    private bool _disposed;
    private readonly PinnedBuffer _pinnedBuffer = new PinnedBuffer();

    /// <param name="filter">May be null.</param>
    public GeometryStreamReader(ValueKindCode valueKind, FieldTypeCode fieldType, ProgressCallbackOptional filter = null) {
        _geometryStreamReader = GeometryStreamFactory.CreateReader(valueKind, fieldType);

        _isNextGeometryDelegate = new GeometryHandle.ReadCallback(IsNextGeometry);
        _getNextGeometryDelegate = new GeometryHandle.NextGeometryCallback(GetNextGeometry);
        GeometryStreamFactory.SetReaderGetNextGeometryCallback(_geometryStreamReader, _getNextGeometryDelegate);

        _getGeometryFilter = filter;
    }

    protected int ReadGeometry(byte[] geometry) {
        return GeometryStreamFactory.ReadGeometry(_geometryStreamReader, geometry, _isNextGeometryDelegate);
    }

    protected byte[] ReadAllBytes() {
        return GeometryStreamFactory.ReadAllBytes(_geometryStreamReader, _isNextGeometryDelegate);
    }

    protected byte[] ProcessBytes(byte[] geometryBuffer) {
        return GeometryStreamFactory.FromGeometry(_geometryStreamReader, geometryBuffer, _isNextGeometryDelegate);
    }

    protected byte[] ProcessBytesTransformed(byte[] geometryBuffer) {
        return GeometryStreamFactory.ToGeometry(_geometryStreamReader, geometryBuffer, _isNextGeometryDelegate);
    }

    /// <summary>
    /// Derived classes override this to supply the buffer that GetNextGeometry pins; the base
    /// returns null.
    /// </summary>
    protected virtual byte[] ProvideExtraBytes() {
        return null;
    }

    private nint GetNextGeometry() {
        byte[] geometryBuffer = ProvideExtraBytes();
        return _pinnedBuffer.PinArray(geometryBuffer);
    }

    private bool IsNextGeometry(int index) {
        // With no filter, every index is accepted.
        return _getGeometryFilter == null || _getGeometryFilter(index);
    }

    public virtual void Dispose() {
        // Repeat calls do nothing, so neither the handle nor the pinned buffer is disposed twice.
        if (_disposed) {
            return;
        }

        _geometryStreamReader.Dispose();
        _pinnedBuffer.Dispose();
        _disposed = true;
    }
}
