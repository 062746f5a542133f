/*
 * Declares the tool parameter contracts shared by tool logic and UI. Every parameter is an
 * IToolParameter: disposable and observable, with a name, direction, type, text form and flags
 * such as Altered, Enabled and Locked, and it can take dependencies on other parameters.
 * Specialized interfaces add boolean and numeric values, measures with units, fields filtered by
 * type or predicate, files with extension filters, and one or many data sources, some of which can
 * be limited to selected objects. IParameters is a list of parameters that can also be indexed by
 * name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Objects;
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Parameters
{
    public interface IAttributeTableParameter
    {
        IFieldCollection FieldsCollection { get; }
    }

    public interface IBooleanParameter : IDisposable, IObservableParameter, IToolParameter
    {
        bool Value { get; set; }
    }

    public interface IDataSourceParameter : IDisposable, IObservableParameter, IToolParameter
    {
        string DataSourcePath { get; }

        Task SetDataSourcePathAsync(string path);

        IAsyncValue<string> DataSourceFullPathAsync { get; }

        bool HasSelectedObjects { get; }

        /// <summary>
        /// SelectedObjectsCount is read directly, while TotalObjectsCount has to be awaited.
        /// </summary>
        bool UseSelectedObjects { get; set; }

        int SelectedObjectsCount { get; }

        IAsyncValue<int> TotalObjectsCount { get; }

        IDictionary<string, string> DatasetInfo { get; }

        string DatasetName { get; }

        string Filter { get; }

        bool DataSourceExists { get; }

        DataSourceDescriptor DataSourceType { get; }

        bool IsDataSourceAppropriate(DataSourceDescriptor dataSourceDescriptor);

        bool IsMainInputParameter { get; set; }
    }

    public interface IFieldsBasedParameter : IDisposable, IObservableParameter, IToolParameter
    {
        /// <summary>
        /// Filters by FieldType and filters by predicate are added and removed separately;
        /// Filter(field) tests one field against them.
        /// </summary>
        void AddFilter(FieldType type);

        void AddFilters(IEnumerable<FieldType> types);

        void AddFilter(Predicate<IField> filter);

        void RemoveFilter(FieldType type);

        void RemoveFilters(IEnumerable<FieldType> types);

        void RemoveFilter(Predicate<IField> filter);

        bool Filter(IField field);

        IEnumerable<IField> Fields { get; set; }
    }

    public interface IFieldsParameter : IDisposable, IObservableParameter, IToolParameter
    {
        IEnumerable<IField> SelectedFields { get; set; }
    }

    public interface IFileFilter
    {
        string Caption { get; }

        IEnumerable<string> Extensions { get; }
    }

    public interface IFileParameter : IDisposable, IObservableParameter, IToolParameter
    {
        bool AppendAllFilesFilter { get; set; }

        string FullName { get; set; }

        string Filter { get; }

        IEnumerable<IFileFilter> FileFilters { get; }

        /// <summary>
        /// params lets a caller pass any number of extensions, including none, under one caption.
        /// </summary>
        void AddFilter(string caption, params string[] extensions);

        string FileFilterText { get; }

        DataSourceDescriptor DataSourceType { get; }

        bool IsDataSourceAppropriate(DataSourceDescriptor dataSourceDescriptor);

        string DesiredExtension { get; set; }
    }

    /// <summary>
    /// out makes TUnit covariant, which limits the interface to returning units, as Unit and
    /// UnitsRange do.
    /// </summary>
    public interface IMeasureParameter<out TUnit> : IDisposable, IUnitParameter, IObservableParameter, INumericParameter, IToolParameter
    {
        bool CanAlterUnits { get; }

        TUnit Unit { get; }

        IEnumerable<TUnit> UnitsRange { get; }
    }

    public interface IMultipleDataSourceParameter : IDisposable, IObservableParameter, IToolParameter
    {
        int DataSourcesCount { get; }

        ISingleDataSource this[int i] { get; }

        IEnumerable<ISingleDataSource> DataSources { get; }

        /// <summary>
        /// index is optional and defaults to -1. RemoveDataSourceAsync reports its outcome as a
        /// bool.
        /// </summary>
        Task<ISingleDataSource> AddDataSourceAsync(string path, int index = -1);

        Task<ISingleDataSource> ReplaceDataSourceAsync(int index, string path);

        Task<bool> RemoveDataSourceAsync(int index);

        bool HasSelectedObjects { get; }

        bool UseSelectedObjects { get; set; }

        string Filter { get; }

        bool IsDataSourceAppropriate(DataSourceDescriptor dataSourceDescriptor);
    }

    public interface INumericParameter : IDisposable, IObservableParameter, IToolParameter
    {
        double Minimum { get; set; }

        double Maximum { get; set; }

        string NumericFormat { get; set; }

        /// <summary>
        /// Value is nullable, so a numeric parameter can hold no number at all, which is distinct
        /// from 0.
        /// </summary>
        double? Value { get; set; }

        double Interval { get; set; }
    }

    /// <summary>
    /// Combines list access by position with lookup by parameter name through the string indexer.
    /// </summary>
    public interface IParameters : IEnumerable, IEnumerable<IToolParameter>, ICollection<IToolParameter>, IList<IToolParameter>
    {
        IToolParameter this[string paramName] { get; }
    }

    public interface ISingleDataSource
    {
        string DataSourcePath { get; set; }

        string DataSourceFullPath { get; set; }

        string DatasetName { get; }

        object DataElement { get; }

        IDatasetInfo DatasetInfo { get; }

        IAsyncValue<bool> HasSelectedObjects { get; }

        IAsyncValue<int> SelectedObjectsCount { get; }

        IAsyncValue<int> TotalObjectsCount { get; }

        IAsyncValue<string> Uri { get; }
    }

    public interface IToolParameter : IDisposable, IObservableParameter
    {
        string Name { get; }

        string DisplayName { get; }

        string Description { get; }

        string Tooltip { get; }

        string Label { get; }

        /// <summary>
        /// ValueAsText can be set directly, and SetAsText is a task-returning alternative.
        /// </summary>
        string ValueAsText { get; set; }

        string DisplayValue { get; }

        ParameterDirection Direction { get; }

        ParameterType ParamType { get; }

        bool Altered { get; set; }

        bool Enabled { get; set; }

        bool Locked { get; set; }

        bool IsEmpty { get; }

        void AddDependency(IToolParameter anotherParameter);

        IEnumerable<IToolParameter> HostParameters { get; }

        void ForcePropertyChanged(string propertyName);

        Task SetAsText(string text);

        bool HasBeenValidated { get; set; }

        string ToolName { get; }
    }
}
