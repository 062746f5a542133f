using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Logging;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Base class for a parameter selecting one or more fields from a layer
    /// </summary>
    public abstract class FieldFilterBase : ToolParameter2, IFieldListParameter, IParameter, IParameterEvents, IDisposable
    {
        private FieldTypeFlags typeFlags;

        private List<IFieldDefinition> fields;

        /// <summary>
        /// Types of fields that are shown.
        /// </summary>
        public IEnumerable<FieldType> FilterFieldTypes => filterFieldTypes;

        private HashSet<FieldType> filterFieldTypes = [];

        private List<Predicate<IFieldDefinition>> predicates = [];

        /// <summary>
        /// The numeric field types, for <see cref="AddFilters"/>.
        /// </summary>
        public static IReadOnlyList<FieldType> Numeric { get; } =
            [FieldType.SmallInteger, FieldType.Integer, FieldType.BigInteger, FieldType.Single, FieldType.Double];

        /// <summary>
        /// Base class for a parameter selecting one or more fields from a layer
        /// </summary>
        /// <param name="displayName"></param>
        /// <param name="name"></param>
        /// <param name="type"></param>
        /// <param name="direction"></param>
        public FieldFilterBase(string displayName, string name, ParameterType type = ParameterType.Required, ParameterDirection direction = ParameterDirection.Input)
            : base(displayName, name, type, direction)
        {
            HostChanged += OnDependencyChanged;
        }

        #region Validations and Selection 

        /// <summary>
        /// Add type of field to list of those that should be shown.
        /// <para/>By default, all fields and all types are shown.
        /// </summary>
        /// <param name="dataType">Type of field to include.</param>
        public void AddFilter(FieldType dataType)
        {
            typeFlags |= GetFlag(dataType);
            filterFieldTypes.Add(dataType);
        }

        /// <summary>
        /// Add all types of fields in provided collection to list of those that should be shown.
        /// <para/>By default, all fields and all types are shown.
        /// </summary>
        /// <param name="dataTypes">Collection of types of fields to include.</param>
        public void AddFilters(IEnumerable<FieldType> dataTypes)
        {
            foreach (FieldType t in dataTypes)
                AddFilter(t);
        }

        /// <summary>
        /// Excludes fields that do not meet all the specified predicates from the associated UI control's dropdown list.
        /// </summary>
        /// <param name="test"></param>
        public void AddFilter(Predicate<IFieldDefinition> test)
            => predicates.Add(test);

        /// <summary>
        /// Remove type of field to list of those that should be shown.
        /// <para/>By default, all fields and all types are shown.
        /// </summary>
        /// <param name="dataType">Type of field to exclude.</param>
        public void RemoveFilter(FieldType dataType)
        {
            typeFlags &= ~GetFlag(dataType);
            filterFieldTypes.Remove(dataType);
            Fields = fields;
        }

        /// <summary>
        /// Remove all types of fields in provided collection from list of those that should be shown.
        /// <para/>By default, all fields and all types are shown.
        /// </summary>
        /// <param name="dataTypes">Collection of types of fields to exclude.</param>
        public void RemoveFilters(IEnumerable<FieldType> dataTypes)
        {
            foreach (FieldType t in dataTypes)
                RemoveFilter(t);
        }

        /// <summary>
        /// Removes the specified predicate from the list of predicates.
        /// </summary>
        /// <param name="test"></param>
        public void RemoveFilter(Predicate<IFieldDefinition> test)
            => predicates.Remove(test);

        /// <summary>
        /// Use to determine whether the associated UI control displays this field, based on the current structure.
        /// </summary>
        /// <param name="f">The field in question.</param>
        /// <returns><see langword="true"/> if the field is to be in the list of fields.</returns>
        public bool ContainsField(IFieldDefinition f)
        {
            if (f.FieldType == FieldType.Unknown)
                return false;
            var objectTypeFilter = (typeFlags == FieldTypeFlags.None) || typeFlags.HasFlag(GetFlag(f.FieldType));
            var fieldTypeFilter = filterFieldTypes is null || !filterFieldTypes.Any() || filterFieldTypes.Contains(f.FieldType);
            var userFilter = predicates is null || !predicates.Any() || predicates.All(test => test(f));
            return objectTypeFilter && fieldTypeFilter && userFilter;
        }

        /// <summary>
        /// All Fields from the specified Layer
        /// </summary>
        public IEnumerable<IFieldDefinition> Fields
        {
            get => fields;
            set
            {
                List<IFieldDefinition> f = value is not null ? value.Where(IsListed).ToList() : null;
                if (ReferenceEquals(fields, f))
                    return;
                if (f is not null && fields is not null && f.SequenceEqual(fields))
                    return;
                fields = f;
                RaisePropertyChanged(PropertyNames2.FieldProperties2.Fields);
                OnFieldsReset();
            }
        }

        #endregion Validations and Selection 

        /// <summary>
        /// Called when a type of field is requested to be shown.
        /// </summary>
        protected virtual void OnFilterAdded(FieldType type)
        {
        }

        /// <summary>
        /// Called when a type of field is requested to be hidden.
        /// </summary>
        protected virtual void OnFilterRemoved(FieldType type)
        {
        }

        /// <summary>
        /// Called when the list of fields has been replaced.
        /// </summary>
        protected virtual void OnFieldsReset()
        {
        }

        private static FieldTypeFlags GetFlag(FieldType type) => type switch
        {
            FieldType.SmallInteger => FieldTypeFlags.SmallInteger,
            FieldType.GlobalID => FieldTypeFlags.GlobalID,
            FieldType.Blob => FieldTypeFlags.Blob,
            FieldType.XML => FieldTypeFlags.XML,
            FieldType.DateOnly => FieldTypeFlags.DateOnly,
            FieldType.Raster => FieldTypeFlags.Raster,
            FieldType.Date => FieldTypeFlags.Date,
            FieldType.BigInteger => FieldTypeFlags.BigInteger,
            FieldType.GUID => FieldTypeFlags.GUID,
            FieldType.TimeOnly => FieldTypeFlags.TimeOnly,
            FieldType.OID => FieldTypeFlags.OID,
            FieldType.Geometry => FieldTypeFlags.Geometry,
            FieldType.String => FieldTypeFlags.String,
            FieldType.Single => FieldTypeFlags.Single,
            FieldType.Double => FieldTypeFlags.Double,
            FieldType.TimestampOffset => FieldTypeFlags.TimestampOffset,
            FieldType.Integer => FieldTypeFlags.Integer,
            _ => FieldTypeFlags.None
        };

        /// <summary>
        /// Reloads <see cref="Fields"/> from the first host data source.
        /// </summary>
        protected Task RefreshAsync()
        {
            IFieldSource source = HostParameters.OfType<IDataSourceCollection2>()
                .SelectMany(collection => collection.Sources).OfType<IFieldSource>().FirstOrDefault();
            Fields = source is not null ? source.Fields : Array.Empty<IFieldDefinition>();
            return Task.CompletedTask;
        }

        private void OnDependencyChanged(IParameter parameter)
        {
            IEnumerable<IParameter> dependencies = HostParameters;
            if (dependencies is null || !dependencies.Contains(parameter))
                return;

            try
            {
                if (parameter is IDataSourceCollection2 collection)
                {
                    IFieldSource source = collection.Sources.OfType<IFieldSource>().FirstOrDefault();
                    Fields = source is not null ? source.Fields : Array.Empty<IFieldDefinition>();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, string.Empty);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;
            if (disposing)
                HostChanged -= OnDependencyChanged;
            base.Dispose(disposing);
        }

        private bool IsListed(IFieldDefinition f)
            => f is not null && ContainsField(f);

        [Flags]
        internal enum FieldTypeFlags
        {
            None = 0,
            SmallInteger = 1 << 0,
            Integer = 1 << 1,
            Single = 1 << 2,
            Double = 1 << 3,
            String = 1 << 4,
            Date = 1 << 5,
            OID = 1 << 6,
            Geometry = 1 << 7,
            Blob = 1 << 8,
            Raster = 1 << 9,
            GUID = 1 << 10,
            GlobalID = 1 << 11,
            XML = 1 << 12,
            BigInteger = 1 << 13,
            DateOnly = 1 << 14,
            TimeOnly = 1 << 15,
            TimestampOffset = 1 << 16,
        }
    }
}
