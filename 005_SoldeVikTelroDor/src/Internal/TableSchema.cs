/*
 * Builds a per-datastore description of which field types, reserved names, domains and per-field
 * editable properties a table may have, so callers can check a field before creating or changing
 * it. Instances are made only through LoadAsync or LoadFromItemAsync, which run a private
 * constructor inside QueuedTask.Run; both constructors reject a missing datastore and then call
 * Initialize. Initialize reads a FieldTypeProfile from the datastore, fills the public properties,
 * lists geodatabase domains, picks one of three property tables by datastore kind, and caches that
 * table's result for every supported field type. The query methods then read only the profile,
 * FieldTypes and that cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.Core.Data.Fields;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Tools.ModifyTable;
using Datastore = ArcGIS.Core.Data.Datastore;
using Domain = ArcGIS.Core.Data.Domain;
using FieldType = SoldeVik.TelroDor.Objects.Data.FieldType;
using Geodatabase = ArcGIS.Core.Data.Geodatabase;
using GeodatabaseType = ArcGIS.Core.Data.GeodatabaseType;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Stores field related info.
/// </summary>
internal sealed class TableSchema
{
    /// <summary>
    /// Set once in a constructor and never null afterwards; ContainsEditableFields later tests its
    /// runtime type.
    /// </summary>
    private readonly Datastore _datastore;
    /// <summary>
    /// Profile resolved in Initialize; it supplies the limits, reserved names and supported types,
    /// and is passed whole to FieldNameValidator.
    /// </summary>
    private FieldTypeProfile _profile;
    /// <summary>
    /// Filled in Initialize with one entry per member of FieldTypes, so GetFieldPropertyTypes never
    /// reruns the yield methods; a type the chosen table has no case for maps to an empty array.
    /// </summary>
    private IDictionary<FieldType, IReadOnlyCollection<FieldPropertyType>> _propertyTypes;

    /// <summary>
    /// Used by LoadAsync; the profile and domain reads happen synchronously in here, and it is
    /// reached only through QueuedTask.Run.
    /// </summary>
    private TableSchema(Datastore datastore)
    {
        // A null datastore throws ArgumentException, not ArgumentNullException, with a message
        // taken from StringResourceDecoder.
        if (datastore == null)
        {
            throw new ArgumentException(StringResourceDecoder.Decrypt("", 61986));
        }

        _datastore = datastore;
        // Initialize must come after the assignment because its first step reads _datastore.
        Initialize();
    }

    /// <summary>
    /// Used by LoadFromItemAsync; EnvelopeExtractor.Unwrap pulls a Datastore out of the item.
    /// </summary>
    private TableSchema(IDatasetSource2 item)
    {
        // A null item and an item that unwraps to no datastore both end in the same
        // ArgumentException below.
        Datastore datastore = item != null ? EnvelopeExtractor.Unwrap<Datastore>(item) : null;
        if (datastore == null)
        {
            throw new ArgumentException(StringResourceDecoder.Decrypt("", 60464));
        }

        _datastore = datastore;
        Initialize();
    }

    /// <summary>
    /// Set in Initialize to true only when the datastore is an ArcGIS Geodatabase.
    /// </summary>
    public bool IsGeodatabase { get; private set; }

    /// <summary>
    /// True exactly when the datastore is a FileSystemDatastore; it also picks the object-id name
    /// and the file-system property table.
    /// </summary>
    public bool IsVersioned { get; private set; }

    /// <summary>
    /// Largest field count the profile allows; a profile without a limit gives int.MaxValue.
    /// </summary>
    public int FieldCount { get; private set; }

    /// <summary>
    /// Copied from the profile, so it stays null when the profile gives none.
    /// </summary>
    public int? ShapeFieldIndex { get; private set; }

    /// <summary>
    /// Chosen in Initialize from IsVersioned.
    /// </summary>
    public string ObjectIdFieldName { get; private set; }

    /// <summary>
    /// The same name for every datastore kind.
    /// </summary>
    public string ShapeFieldName { get; private set; }

    /// <summary>
    /// False both when Domains is null (not a geodatabase, or GetDomains returned null) and when
    /// the list is empty.
    /// </summary>
    public bool HasDomains => Domains != null && Domains.Count > 0;

    /// <summary>
    /// Null unless the datastore is a geodatabase; each entry copies name, description and a
    /// converted field type from an ArcGIS Domain.
    /// </summary>
    public IReadOnlyList<DomainDescriptor> Domains { get; private set; }

    /// <summary>
    /// Array copy of the profile's supported types and also the key set of _propertyTypes.
    /// </summary>
    public IReadOnlyList<FieldType> FieldTypes { get; private set; }

    /// <summary>
    /// A null profile limit means no limit and is reported as int.MaxValue, so callers can compare
    /// name lengths without a null check.
    /// </summary>
    public int MaxFieldNameLength => _profile.MaxFieldNameLength ?? int.MaxValue;

    /// <summary>
    /// Runs once from each constructor. _profile must be set first because FieldCount,
    /// ShapeFieldIndex and FieldTypes read it, and IsVersioned and FieldTypes must be set before
    /// the selector and cache loop below.
    /// </summary>
    private void Initialize()
    {
        _profile = _datastore.ResolveDatastoreSource();

        // Only a FileSystemDatastore sets this flag; every other datastore, geodatabases included,
        // leaves it false.
        IsVersioned = _datastore is ArcGIS.Core.Data.FileSystemDatastore;
        // A profile MaxFieldCount of 255 gives 255; a null gives int.MaxValue.
        FieldCount = _profile.MaxFieldCount.GetValueOrDefault(int.MaxValue);
        ShapeFieldIndex = _profile.ShapeFieldIndex;
        // The object-id name depends only on IsVersioned, so this has to follow that assignment;
        // both candidate names come from StringResourceDecoder.
        ObjectIdFieldName = IsVersioned
            ? StringResourceDecoder.Decrypt("", 62973)
            : StringResourceDecoder.Decrypt("", 57584);
        ShapeFieldName = StringResourceDecoder.Decrypt("", 59693);
        // ToArray fixes the list now, so FieldTypes and the cache keys built from it stay in step.
        FieldTypes = _profile.SupportedFieldTypes.ToArray();

        // Both flags stay false for anything that is not a geodatabase, leaving only IsVersioned
        // or the empty fallback to pick the selector.
        bool isLocalDatabase = false;
        bool isRemoteDatabase = false;
        Geodatabase geodatabase = _datastore as Geodatabase;
        if (geodatabase != null)
        {
            IsGeodatabase = true;
            // Geodatabase types other than LocalDatabase and RemoteDatabase leave both flags false
            // and so get the empty fallback below.
            GeodatabaseType geodatabaseType = geodatabase.GetGeodatabaseType();
            isLocalDatabase = geodatabaseType == GeodatabaseType.LocalDatabase;
            isRemoteDatabase = geodatabaseType == GeodatabaseType.RemoteDatabase;

            IReadOnlyList<Domain> domains = geodatabase.GetDomains();
            // A null list from GetDomains leaves Domains null rather than empty; ToArray makes
            // every Domain getter run here, during construction.
            Domains = domains?.Select(domain => new DomainDescriptor
            {
                Name = domain.GetName(),
                Description = domain.GetDescription(),
                FieldType = FieldTypeConverter.drsi(domain.GetFieldType())
            }).ToArray();
        }

        // The checks run in order, so IsVersioned is tested before the geodatabase kind.
        Func<FieldType, IEnumerable<FieldPropertyType>> selector;
        if (IsVersioned)
        {
            selector = GetFileSystemPropertyTypes;
        }
        else if (isLocalDatabase)
        {
            selector = GetLocalDatabasePropertyTypes;
        }
        else if (isRemoteDatabase)
        {
            selector = GetRemoteDatabasePropertyTypes;
        }
        else
        {
            // Any other datastore gets no editable properties for any type, though each supported
            // type still receives an entry, an empty one.
            selector = _ => Enumerable.Empty<FieldPropertyType>();
        }

        // Assigning through the indexer means a type listed twice in FieldTypes overwrites its own
        // entry instead of throwing.
        _propertyTypes = new Dictionary<FieldType, IReadOnlyCollection<FieldPropertyType>>();
        foreach (FieldType fieldType in FieldTypes)
        {
            // ToArray runs the yield iterator once, so each cached value is a fixed array.
            _propertyTypes[fieldType] = selector(fieldType).ToArray();
        }
    }

    /// <summary>
    /// Needs at least one OID field, and for a FileSystemDatastore also at least one field that is
    /// neither OID nor Geometry. Example: fields OID and Geometry on a file-system datastore give
    /// objectIdCount 1 and attributeCount 0, so false; the same fields on a geodatabase give true.
    /// </summary>
    public bool ContainsEditableFields(IEnumerable<FieldDescriptor> fields)
    {
        // A null list counts as having nothing editable.
        if (fields == null)
        {
            return false;
        }

        int objectIdCount = 0;
        int attributeCount = 0;
        foreach (FieldDescriptor field in fields)
        {
            // Geometry fields count toward neither total.
            if (field.Type == FieldType.OID)
            {
                objectIdCount++;
            }
            else if (field.Type != FieldType.Geometry)
            {
                attributeCount++;
            }
        }

        // Without an object-id field the answer is false for every datastore kind.
        if (objectIdCount <= 0)
        {
            return false;
        }

        // Same type test that set IsVersioned, made again on the stored datastore.
        if (_datastore is ArcGIS.Core.Data.FileSystemDatastore)
        {
            return attributeCount > 0;
        }

        return true;
    }

    /// <summary>
    /// Linear scan of the FieldTypes array.
    /// </summary>
    public bool SupportsFieldType(FieldType fieldType)
    {
        return FieldTypes.Contains(fieldType);
    }

    /// <summary>
    /// Matches against the profile's ReservedFieldNames, not a table's actual fields, with ordinal
    /// case-insensitive comparison, so "Abc" matches an entry "ABC".
    /// </summary>
    public bool HasFieldNamed(string name)
    {
        return _profile.ReservedFieldNames.Contains(name, StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Delegates to FieldNameValidator with the cached profile; the remaining arguments are passed
    /// as null or 0.
    /// </summary>
    public IEnumerable<FieldValidation> ValidateFieldName(IReadOnlyList<FieldDescriptor> fields)
    {
        return FieldNameValidator.Validate(fields, _profile, null, 0, null, null);
    }

    /// <summary>
    /// Returns the cached array for a supported type; on a datastore with the empty fallback that
    /// array is empty.
    /// </summary>
    public IReadOnlyCollection<FieldPropertyType> GetFieldPropertyTypes(FieldType fieldType)
    {
        // Only FieldTypes members are dictionary keys, so this guard keeps the lookup below from
        // throwing KeyNotFoundException; an unsupported type gets a new two-item array of Name and
        // Type.
        if (!FieldTypes.Contains(fieldType))
        {
            return new[] { FieldPropertyType.Name, FieldPropertyType.Type };
        }

        return _propertyTypes[fieldType];
    }

    /// <summary>
    /// Property table for a FileSystemDatastore. No type here offers Alias, Nullable, DefaultValue
    /// or Domain, and types without a case, such as BigInteger, Blob or GUID, yield nothing.
    /// </summary>
    private IEnumerable<FieldPropertyType> GetFileSystemPropertyTypes(FieldType fieldType)
    {
        switch (fieldType)
        {
            // Integers offer Precision without Scale; Single and Double below add Scale.
            case FieldType.SmallInteger:
            case FieldType.Integer:
                yield return FieldPropertyType.Name;
                yield return FieldPropertyType.Type;
                yield return FieldPropertyType.Precision;
                yield return FieldPropertyType.ErrorValue;
                yield return FieldPropertyType.Expression;
                yield return FieldPropertyType.SourceField;
                break;
            case FieldType.Single:
            case FieldType.Double:
                yield return FieldPropertyType.Name;
                yield return FieldPropertyType.Type;
                yield return FieldPropertyType.Precision;
                yield return FieldPropertyType.Scale;
                yield return FieldPropertyType.ErrorValue;
                yield return FieldPropertyType.Expression;
                yield return FieldPropertyType.SourceField;
                break;
            // Strings take Length and Capitalization in place of Precision and Scale.
            case FieldType.String:
                yield return FieldPropertyType.Name;
                yield return FieldPropertyType.Type;
                yield return FieldPropertyType.Length;
                yield return FieldPropertyType.Capitalization;
                yield return FieldPropertyType.ErrorValue;
                yield return FieldPropertyType.Expression;
                yield return FieldPropertyType.SourceField;
                break;
            case FieldType.Date:
                yield return FieldPropertyType.Name;
                yield return FieldPropertyType.Type;
                yield return FieldPropertyType.ErrorValue;
                yield return FieldPropertyType.Expression;
                yield return FieldPropertyType.SourceField;
                break;
            // OID offers only Name and Type here.
            case FieldType.OID:
                yield return FieldPropertyType.Name;
                yield return FieldPropertyType.Type;
                break;
            // Geometry lists coordinate system, geometry type and the M and Z flags, with no
            // ErrorValue.
            case FieldType.Geometry:
                yield return FieldPropertyType.Name;
                yield return FieldPropertyType.Type;
                yield return FieldPropertyType.CoordinateSystem;
                yield return FieldPropertyType.GeometryType;
                yield return FieldPropertyType.HasM;
                yield return FieldPropertyType.HasZ;
                yield return FieldPropertyType.Expression;
                yield return FieldPropertyType.SourceField;
                break;
        }
    }

    /// <summary>
    /// Property table for a LocalDatabase geodatabase. Unlike the remote table it never offers
    /// Precision or Scale, and it is the only table that offers IsManaged, for Raster.
    /// </summary>
    private IEnumerable<FieldPropertyType> GetLocalDatabasePropertyTypes(FieldType fieldType)
    {
        switch (fieldType)
        {
            // All numeric types share one list with DateOnly, TimeOnly and TimestampOffset.
            case FieldType.SmallInteger:
            case FieldType.Integer:
            case FieldType.BigInteger:
            case FieldType.Single:
            case FieldType.Double:
            case FieldType.DateOnly:
            case FieldType.TimeOnly:
            case FieldType.TimestampOffset:
                yield return FieldPropertyType.Name;
                yield return FieldPropertyType.Type;
                yield return FieldPropertyType.Alias;
                yield return FieldPropertyType.Nullable;
                yield return FieldPropertyType.DefaultValue;
                yield return FieldPropertyType.Domain;
                yield return FieldPropertyType.ErrorValue;
                yield return FieldPropertyType.Expression;
                yield return FieldPropertyType.SourceField;
                break;
            case FieldType.String:
                yield return FieldPropertyType.Name;
                yield return FieldPropertyType.Type;
                yield return FieldPropertyType.Alias;
                yield return FieldPropertyType.Nullable;
                yield return FieldPropertyType.DefaultValue;
                yield return FieldPropertyType.Domain;
                yield return FieldPropertyType.Length;
                yield return FieldPropertyType.Capitalization;
                yield return FieldPropertyType.ErrorValue;
                yield return FieldPropertyType.Expression;
                yield return FieldPropertyType.SourceField;
                break;
            // Date adds HighPrecision after Domain; OID below gets it too.
            case FieldType.Date:
                yield return FieldPropertyType.Name;
                yield return FieldPropertyType.Type;
                yield return FieldPropertyType.Alias;
                yield return FieldPropertyType.Nullable;
                yield return FieldPropertyType.DefaultValue;
                yield return FieldPropertyType.Domain;
                yield return FieldPropertyType.HighPrecision;
                yield return FieldPropertyType.ErrorValue;
                yield return FieldPropertyType.Expression;
                yield return FieldPropertyType.SourceField;
                break;
            case FieldType.OID:
                yield return FieldPropertyType.Name;
                yield return FieldPropertyType.Type;
                yield return FieldPropertyType.Alias;
                yield return FieldPropertyType.HighPrecision;
                break;
            case FieldType.Geometry:
                yield return FieldPropertyType.Name;
                yield return FieldPropertyType.Type;
                yield return FieldPropertyType.Alias;
                yield return FieldPropertyType.Nullable;
                yield return FieldPropertyType.CoordinateSystem;
                yield return FieldPropertyType.GeometryType;
                yield return FieldPropertyType.HasM;
                yield return FieldPropertyType.HasZ;
                yield return FieldPropertyType.Expression;
                yield return FieldPropertyType.SourceField;
                break;
            // Blob has no DefaultValue, Domain, ErrorValue or Expression.
            case FieldType.Blob:
                yield return FieldPropertyType.Name;
                yield return FieldPropertyType.Type;
                yield return FieldPropertyType.Alias;
                yield return FieldPropertyType.Nullable;
                yield return FieldPropertyType.SourceField;
                break;
            case FieldType.Raster:
                yield return FieldPropertyType.Name;
                yield return FieldPropertyType.Type;
                yield return FieldPropertyType.Alias;
                yield return FieldPropertyType.Description;
                yield return FieldPropertyType.IsManaged;
                yield return FieldPropertyType.SourceField;
                break;
            case FieldType.GUID:
                yield return FieldPropertyType.Name;
                yield return FieldPropertyType.Type;
                yield return FieldPropertyType.Alias;
                yield return FieldPropertyType.SourceField;
                break;
            // GlobalID has a case only in this table; the other two yield nothing for it.
            case FieldType.GlobalID:
                yield return FieldPropertyType.Name;
                yield return FieldPropertyType.Type;
                yield return FieldPropertyType.Alias;
                break;
        }
    }

    /// <summary>
    /// Property table for a RemoteDatabase geodatabase; it matches the local table except that
    /// numeric types add Precision (and Scale for Single and Double), Raster has no IsManaged, and
    /// GlobalID has no case.
    /// </summary>
    private IEnumerable<FieldPropertyType> GetRemoteDatabasePropertyTypes(FieldType fieldType)
    {
        switch (fieldType)
        {
            case FieldType.SmallInteger:
            case FieldType.Integer:
            case FieldType.BigInteger:
                yield return FieldPropertyType.Name;
                yield return FieldPropertyType.Type;
                yield return FieldPropertyType.Alias;
                yield return FieldPropertyType.Nullable;
                yield return FieldPropertyType.DefaultValue;
                yield return FieldPropertyType.Domain;
                yield return FieldPropertyType.Precision;
                yield return FieldPropertyType.ErrorValue;
                yield return FieldPropertyType.Expression;
                yield return FieldPropertyType.SourceField;
                break;
            case FieldType.Single:
            case FieldType.Double:
                yield return FieldPropertyType.Name;
                yield return FieldPropertyType.Type;
                yield return FieldPropertyType.Alias;
                yield return FieldPropertyType.Nullable;
                yield return FieldPropertyType.DefaultValue;
                yield return FieldPropertyType.Domain;
                yield return FieldPropertyType.Precision;
                yield return FieldPropertyType.Scale;
                yield return FieldPropertyType.ErrorValue;
                yield return FieldPropertyType.Expression;
                yield return FieldPropertyType.SourceField;
                break;
            case FieldType.String:
                yield return FieldPropertyType.Name;
                yield return FieldPropertyType.Type;
                yield return FieldPropertyType.Alias;
                yield return FieldPropertyType.Nullable;
                yield return FieldPropertyType.DefaultValue;
                yield return FieldPropertyType.Domain;
                yield return FieldPropertyType.Length;
                yield return FieldPropertyType.Capitalization;
                yield return FieldPropertyType.ErrorValue;
                yield return FieldPropertyType.Expression;
                yield return FieldPropertyType.SourceField;
                break;
            case FieldType.Date:
                yield return FieldPropertyType.Name;
                yield return FieldPropertyType.Type;
                yield return FieldPropertyType.Alias;
                yield return FieldPropertyType.Nullable;
                yield return FieldPropertyType.DefaultValue;
                yield return FieldPropertyType.Domain;
                yield return FieldPropertyType.HighPrecision;
                yield return FieldPropertyType.ErrorValue;
                yield return FieldPropertyType.Expression;
                yield return FieldPropertyType.SourceField;
                break;
            case FieldType.OID:
                yield return FieldPropertyType.Name;
                yield return FieldPropertyType.Type;
                yield return FieldPropertyType.Alias;
                yield return FieldPropertyType.HighPrecision;
                break;
            case FieldType.Geometry:
                yield return FieldPropertyType.Name;
                yield return FieldPropertyType.Type;
                yield return FieldPropertyType.Alias;
                yield return FieldPropertyType.Nullable;
                yield return FieldPropertyType.CoordinateSystem;
                yield return FieldPropertyType.GeometryType;
                yield return FieldPropertyType.HasM;
                yield return FieldPropertyType.HasZ;
                yield return FieldPropertyType.Expression;
                yield return FieldPropertyType.SourceField;
                break;
            case FieldType.Blob:
                yield return FieldPropertyType.Name;
                yield return FieldPropertyType.Type;
                yield return FieldPropertyType.Alias;
                yield return FieldPropertyType.Nullable;
                yield return FieldPropertyType.SourceField;
                break;
            case FieldType.Raster:
                yield return FieldPropertyType.Name;
                yield return FieldPropertyType.Type;
                yield return FieldPropertyType.Alias;
                yield return FieldPropertyType.Description;
                yield return FieldPropertyType.SourceField;
                break;
            case FieldType.GUID:
                yield return FieldPropertyType.Name;
                yield return FieldPropertyType.Type;
                yield return FieldPropertyType.Alias;
                yield return FieldPropertyType.SourceField;
                break;
            // These three get the local table's numeric list, without Precision.
            case FieldType.DateOnly:
            case FieldType.TimeOnly:
            case FieldType.TimestampOffset:
                yield return FieldPropertyType.Name;
                yield return FieldPropertyType.Type;
                yield return FieldPropertyType.Alias;
                yield return FieldPropertyType.Nullable;
                yield return FieldPropertyType.DefaultValue;
                yield return FieldPropertyType.Domain;
                yield return FieldPropertyType.ErrorValue;
                yield return FieldPropertyType.Expression;
                yield return FieldPropertyType.SourceField;
                break;
        }
    }

    /// <summary>
    /// Runs the constructor through QueuedTask.Run, so the profile and domain reads happen there;
    /// an ArgumentException for a null datastore surfaces through the returned task.
    /// </summary>
    internal static Task<TableSchema> LoadAsync(Datastore datastore)
    {
        return QueuedTask.Run(() => new TableSchema(datastore));
    }

    /// <summary>
    /// Like LoadAsync but starts from a dataset item; a null item or one without a datastore faults
    /// the task with ArgumentException.
    /// </summary>
    public static Task<TableSchema> LoadFromItemAsync(IDatasetSource2 item)
    {
        return QueuedTask.Run(() => new TableSchema(item));
    }
}
