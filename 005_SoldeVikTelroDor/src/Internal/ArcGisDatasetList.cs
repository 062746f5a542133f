/*
 * Declares the contracts for geoprocessing parameters and data sources. The boolean, field,
 * field-list, file, range, multi-value and dataset-collection parameters all extend IParameter,
 * IParameterEvents and IDisposable, so each one raises change events and is disposable. Data
 * sources form a second hierarchy rooted at IDataSource, with spatial, field, feature, row and
 * projected variants layered on it by interface inheritance. The two sides meet at
 * DataSourceDescriptor: sources and file parameters produce one through DescribeAsync or
 * Descriptor, and parameters judge one with IsCompatible or CanAcceptSource.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal
{
    internal interface IDataSourceState
    {
        string StatusText { get; }

        bool IsReady();

        bool IsLoaded { get; }

        bool IsCached();

        IEnumerable<string> Messages { get; }
    }

    /// <summary>
    /// A geoprocessing parameter.
    /// </summary>
    public interface IBooleanParameter : IParameter, IParameterEvents, IDisposable
    {
        /// <summary>
        /// Gets or sets the parameter value.
        /// </summary>
        bool Value { get; set; }
    }

    public interface IDatasetSource : IParameter, IParameterEvents, IDisposable
    {
        string SourcePath { get; }

        Task OpenAsync(string path);

        string DatasetName { get; }

        string Extension { get; }

        Task<DataSourceDescriptor> DescribeAsync();

        bool IsCompatible(DataSourceDescriptor descriptor);
    }

    public interface IFieldParameter : IParameter, IParameterEvents, IDisposable
    {
        IFieldDefinition SelectedField { get; set; }
    }

    /// <summary>
    /// A geoprocessing parameter.
    /// </summary>
    internal interface IFieldListParameter : IParameter, IParameterEvents, IDisposable
    {
        /// <summary>
        /// Filters come in two kinds: by field type and by a predicate over a field definition.
        /// Each kind has add and remove methods, and only the field-type filters also have
        /// overloads that take a sequence.
        /// </summary>
        void AddFilter(SoldeVik.TelroDor.Objects.Data.FieldType filter);

        void AddFilters(IEnumerable<SoldeVik.TelroDor.Objects.Data.FieldType> filters);

        void AddFilter(Predicate<IFieldDefinition> filter);

        void RemoveFilter(SoldeVik.TelroDor.Objects.Data.FieldType filter);

        void RemoveFilters(IEnumerable<SoldeVik.TelroDor.Objects.Data.FieldType> filters);

        void RemoveFilter(Predicate<IFieldDefinition> filter);

        bool ContainsField(IFieldDefinition field);

        IEnumerable<IFieldDefinition> Fields { get; set; }
    }

    /// <summary>
    /// A parameter.
    /// </summary>
    public interface ISelectedFieldsParameter : IParameter, IParameterEvents, IDisposable
    {
        IEnumerable<IFieldDefinition> SelectedFields { get; set; }
    }

    /// <summary>
    /// A parameter.
    /// </summary>
    public interface IFileParameter : IParameter, IParameterEvents, IDisposable
    {
        bool AllowMultiple { get; set; }
        string FullName { get; set; }
        string InitialFolder { get; }
        IEnumerable<IFileFilter> FileFilters { get; }
        /// <summary>
        /// Because of params, a caller can list any number of extensions after the caption, or none
        /// at all, in which case an empty array is passed.
        /// </summary>
        void AddFileFilter(string name, params string[] extensions);
        string DisplayPath { get; }
        DataSourceDescriptor Descriptor { get; }
        bool IsCompatible(DataSourceDescriptor descriptor);
        string DesiredExtension { get; set; }
    }

    public interface IFileFilter
    {
        string Caption { get; }
        IEnumerable<string> Extensions2 { get; }
    }

    /// <summary>
    /// Being an IList, the filters are ordered and indexable, and IncludeAllFiles is a separate
    /// flag kept beside the entries.
    /// </summary>
    internal interface IFileFilterList : IList<IFileFilter>, ICollection<IFileFilter>, IEnumerable<IFileFilter>, IEnumerable
    {
        bool IncludeAllFiles { get; set; }
    }

    /// <summary>
    /// A geoprocessing parameter.
    /// </summary>
    internal interface IMultiValueParameter<out T> : IValueListParameter, IRangeParameter, IParameter, IParameterEvents, IDisposable
    {
        /// <summary>
        /// T is declared out, which the compiler allows because T appears only in outputs
        /// (FirstValue and Values), so a parameter over a derived item type can stand where one
        /// over a base type is expected.
        /// </summary>
        bool IsMultiValue { get; }

        T FirstValue { get; }

        IEnumerable<T> Values { get; }
    }

    public interface IDatasetCollection : IParameter, IParameterEvents, IDisposable
    {
        int Count { get; }

        IDatasetItem this[int i] { get; }

        IEnumerable<IDatasetItem> Tables { get; }

        /// <summary>
        /// The index is optional and defaults to -1 when omitted.
        /// </summary>
        Task<IDatasetItem> OpenTableAsync(string path, int index = -1);

        /// <summary>
        /// The argument order is the reverse of OpenTableAsync: here the index comes first and has
        /// no default.
        /// </summary>
        Task<IDatasetItem> ReadTableAsync(int index, string path);

        Task<bool> RemoveTableAsync(int index);

        bool HasTables { get; }

        bool UseSelection { get; set; }

        string CurrentName { get; }

        /// <summary>
        /// CanAcceptSource plays the same role for the collection that IsCompatible plays for a
        /// single source: both take a DataSourceDescriptor and answer yes or no.
        /// </summary>
        bool CanAcceptSource(DataSourceDescriptor descriptor);
    }

    /// <summary>
    /// Interface for number parameter.
    /// </summary>
    public interface IRangeParameter : IParameter, IParameterEvents, IDisposable
    {
        double Minimum { get; set; }

        double Maximum { get; set; }

        string NumericFormat { get; set; }

        /// <summary>
        /// Value is nullable, so a range parameter can hold no number at all, whereas Minimum,
        /// Maximum and Interval are plain doubles and always hold one.
        /// </summary>
        double? Value { get; set; }

        double Interval { get; set; }
    }

    internal interface ISelectionFilter
    {
        bool IsSelectable(IMapNode node);

        bool CanBeSelected(IMapNode node);
    }

    /// <summary>
    /// Интерфейс источника данных.
    /// </summary>
    public interface ITypedDataSource : IDataSource
    {
        XtDatasetType DatasetType { get; }
    }

    /// <summary>
    /// Dataset.
    /// </summary>
    public interface IDataSource
    {
        string Identifier { get; }

        Task<string> GetTextAsync();

        Task<Dictionary<string, string>> GetPropertiesAsync();

        Task<DataSourceDescriptor> DescribeAsync();
    }

    internal interface IProjectedDataSource : IFeatureSource, IDataSource
    {
        /// <summary>
        /// Spatial Reference of dataset.
        /// </summary>
        ISpatialReference ProjectionReference { get; }
    }

    internal interface IFeatureSource : IDataSource
    {
        ILayer Layer { get; }
    }

    internal interface IRowSource2 : IFeatureSource, IDataSource, IFieldSource
    {
        FeatureSource3 Rows { get; }

        /// <summary>
        /// Check if there are any selected rows.
        /// </summary>
        IValueAsync<bool> HasSelectedRows { get; }

        /// <summary>
        /// The counts are long and come through IValueAsync, so callers await them, and
        /// HasSelectedRows is awaited the same way.
        /// </summary>
        IValueAsync<long> SelectedCount { get; }
    }

    internal interface IGeometryDataSource : IFieldSource, IDataSource, ISpatialDataSource
    {
        /// <summary>
        /// Type of feature class.
        /// </summary>
        GeometryType ShapeType { get; }
        bool HasZ { get; }
        bool HasM { get; }
        bool IsGeometric { get; }
    }

    internal interface ISpatialDataSource : IDataSource
    {
        /// <summary>
        /// Extent of dataset.
        /// </summary>
        IEnvelope Extent { get; }

        /// <summary>
        /// Spatial Reference of dataset.
        /// </summary>
        ISpatialReference SpatialReference { get; }
    }

    internal interface IFieldSource : IDataSource
    {
        /// <summary>
        /// Fields is a plain array that can be read at once, while ObjectCount has to be awaited.
        /// </summary>
        IFieldDefinition[] Fields { get; }

        IValueAsync<long> ObjectCount { get; }

        bool IsSorted { get; }

        /// <summary>
        /// Check if dataset is editable
        /// </summary>
        bool IsEditable { get; }
    }
}
