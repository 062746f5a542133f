/*
 * Declares the data-access contracts: datasets and their definitions, fields, rows, features and
 * row sets, plus editable variants. Rows are async dictionaries from IField to
 * IFieldValue<object>, and typed reads go through GetValue by field name or by IField. Editable
 * rows hand out settable field values that keep an OriginalValue. They also carry an EntityState
 * whose changes raise StateChanged, and they expose Save.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.Objects.Data
{
    /// <summary>
    /// New is 0, so an unset EntityState reads as New.
    /// </summary>
    public enum EntityState
    {
        New = 0,
        Synchronized = 1,
        Dirty = 2,
        Removed = 3
    }

    public interface IClassDefinition
    {
        IAsyncValue<string> Name { get; }
    }

    public interface IDataset : IProxy, IClassDefinition
    {
        IAsyncValue<IDatastoreInfo> DatastoreInfo { get; }
    }

    public interface IDatasetInfo
    {
        IAsyncValue<Dictionary<string, string>> InfoAsync { get; }
    }

    public interface IDatastoreInfo : IProxy
    {
        string ConnectionString { get; }

        string Path { get; }

        IReadOnlyList<Domain> Domains { get; }
    }

    internal interface IDisplayField : IProxy, IField
    {
        bool IsAttached { get; }

        string OriginName { get; }
    }

    public interface IEditableFeature : IAsyncDictionary<IField, IFieldValue<object>>, IProxy, IFieldsContainer, IFeature, IRow
    {
        /// <summary>
        /// new hides IFeature.Shape with a mutable version. Through an IFeature reference the same
        /// object still shows only the read-only IAsyncValue.
        /// </summary>
        new IMutableAsyncValue<IGeometry> Shape { get; }
    }

    public interface IEditableFieldValue<TValue> : IFieldValue<TValue>, INotifyValueChanged
    {
        Task SetValue(TValue newValue);

        IAsyncValue<IFieldValue<TValue>> OriginalValue { get; }
    }

    /// <summary>
    /// GetField returns editable typed values, where IRow.GetValue returns read-only ones. Both can
    /// be reached by name or by IField.
    /// </summary>
    public interface IEditableRow : IAsyncDictionary<IField, IFieldValue<object>>, IProxy, IFieldsContainer, IRow
    {
        EntityState State { get; }

        event EventHandler StateChanged;

        Task<IEditableFieldValue<T>> GetField<T>(string fieldName);

        Task<IEditableFieldValue<T>> GetField<T>(IField field);

        Task Save();
    }

    /// <summary>
    /// TRow is constrained to IEditableRow, so rows from Create can be changed and saved.
    /// </summary>
    public interface IEditableRowSet<TRow> : IAsyncSequence<TRow>, IRowSet<TRow>, IFieldsContainer where TRow : IEditableRow
    {
        Task<TRow> Create();

        Task Remove(TRow row);
    }

    public interface IFeature : IAsyncDictionary<IField, IFieldValue<object>>, IProxy, IFieldsContainer, IRow
    {
        IAsyncValue<IGeometry> Shape { get; }
    }

    public interface IFeatureClassDefinition : IClassDefinition, ITableClassDefinition, IFieldsContainer
    {
        IAsyncValue<IEnvelope> Extent { get; }

        IAsyncValue<ISpatialReference> SpatialReference { get; }

        IAsyncValue<GeometryType> ShapeType { get; }
    }

    public interface IField : IProxy
    {
        string AliasName { get; }

        FieldType FieldType { get; }

        string Name { get; }

        int Index { get; }

        BoolEx IsNullable { get; }

        bool IsEditable { get; }

        BoolEx IsRequired { get; }

        int Length { get; }

        string ModelName { get; }

        int Precision { get; }

        int Scale { get; }

        object DefaultValue { get; }

        Domain Domain { get; }
    }

    public interface IFieldCollection : IAsyncSequence<IField>
    {
        Task<int> IndexOf(string fieldName);

        Task<bool> Contains(IField field);
    }

    /// <summary>
    /// out makes TValue covariant, so IFieldValue&lt;string&gt; can be used as
    /// IFieldValue&lt;object&gt;. This holds only for reference types: IFieldValue&lt;int&gt; is
    /// not an IFieldValue&lt;object&gt;.
    /// </summary>
    public interface IFieldValue<out TValue>
    {
        IAsyncValue<IField> Field { get; }

        bool HasValue { get; }

        TValue Value { get; }
    }

    public interface IFieldsContainer
    {
        IFieldCollection Fields { get; }
    }

    public interface IQueryFilter : IProxy
    {
        QueryClauses Clauses { get; }

        IEnumerable<string> FieldNames { get; }

        ISpatialReference OutputSpatialReference { get; }
    }

    public interface IRaster
    {
        IAsyncValue<IBasicRasterDataset> BasicRasterDataset { get; }
    }

    public interface IRasterBandDefinition : IClassDefinition
    {
        IAsyncValue<int> Height { get; }

        IAsyncValue<int> Width { get; }

        IAsyncValue<Tuple<double, double>> MeanCellSize { get; }
    }

    internal interface IRasterDatasetDefinition : IClassDefinition
    {
        IAsyncValue<int> BandCount { get; }

        IAsyncValue<string> CompressionType { get; }

        IAsyncValue<string> Format { get; }
    }

    public interface IRow : IAsyncDictionary<IField, IFieldValue<object>>, IProxy, IFieldsContainer
    {
        Task<IFieldValue<T>> GetValue<T>(string fieldName);

        Task<IFieldValue<T>> GetValue<T>(IField field);
    }

    public interface IRowSet<TRow> : IAsyncSequence<TRow>, IFieldsContainer where TRow : IRow
    {
        IAsyncValue<int> RowsCount { get; }

        /// <summary>
        /// queryFilter is optional. Search yields matching rows as an async sequence, while Select
        /// returns them as a new row set that can itself be searched again.
        /// </summary>
        IAsyncSequence<TRow> Search(IQueryFilter queryFilter = null);

        Task<IRowSet<TRow>> Select(IQueryFilter queryFilter = null);
    }

    public interface ITableClassDefinition : IClassDefinition, IFieldsContainer
    {
        IAsyncValue<string> AliasName { get; }

        IAsyncValue<string> ModelName { get; }
    }
}
