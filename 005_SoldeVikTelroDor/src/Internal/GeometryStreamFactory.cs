namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// The calls into the native geometry engine that GeometryStreamReader makes on its handle.
    /// </summary>
    internal static class GeometryStreamFactory
    {
        public static GeometryHandle CreateReader(ValueKindCode valueKind, FieldTypeCode fieldType) => new GeometryHandle(valueKind, fieldType);

        public static void SetReaderGetNextGeometryCallback(GeometryHandle handle, GeometryHandle.NextGeometryCallback callback) => handle.SetAccessor(callback);

        public static int ReadGeometry(GeometryHandle handle, byte[] header, GeometryHandle.ReadCallback filter) => handle.Preprocess(header, filter);

        public static byte[] ReadAllBytes(GeometryHandle handle, GeometryHandle.ReadCallback filter) => handle.GetResult(filter);

        public static byte[] FromGeometry(GeometryHandle handle, byte[] data, GeometryHandle.ReadCallback filter) => handle.Query(data, filter);

        public static byte[] ToGeometry(GeometryHandle handle, byte[] data, GeometryHandle.ReadCallback filter) => handle.Query(data, filter);
    }
}
