/*
 * Models a value domain for a typed field and converts raw values to that field's type. It is
 * either a coded-value or a range domain, built from an ArcGIS domain by FromDomain. Setting
 * FieldType is the hub: the setter validates the type, then FieldTypeChanged rebuilds the comparer
 * and moves any merge or split policy the subclass rejects to its first accepted one.
 * TryChangeType(object) switches on the runtime TypeCode to a private overload per source type,
 * each of which switches on the current field type. Name and Description are tracked against a
 * snapshot so DoesNeedSave and Reset can compare with or restore the stored state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using SoldeVik.TelroDor.Enums;

namespace SoldeVik.TelroDor.Tools.DomainManager
{
    [System.Diagnostics.DebuggerDisplay("Type = {Type}")]
    public abstract partial class Domain
    {
        #region Fields
        /// <summary>
        /// Cached so the FieldType setter and the constructor share one Type instance for the Enum
        /// calls.
        /// </summary>
        private static readonly Type FieldTypeType = typeof(DomainFieldType);
        /// <summary>
        /// Returned by GetDefaultValue for Date fields.
        /// </summary>
        protected static readonly DateTime DefaultDate = "01/01/1900 00:00:00".ToDateTime();
        public const string DateTimeFormat = "dd/MM/yyyy HH:mm:ss";

        private DomainFieldType fieldType;
        private DomainMergePolicy mergePolicy;
        private DomainSplitPolicy splitPolicy;
        private IComparer comparer;
        private DomainType type;
        /// <summary>
        /// The original* fields hold the snapshot taken by ApplyNameAndDescription and are compared
        /// against by DoesNeedSave.
        /// </summary>
        private string name, originalName;
        private string description, originalDescription;
        private bool existsInDatabase;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Setting FieldType here runs FieldTypeChanged, which calls the abstract policy checks on
        /// the subclass before the subclass constructor body has run, so overrides must not depend
        /// on state that constructor sets.
        /// </summary>
        protected Domain(DomainType domainType)
        {
            if (!Enum.IsDefined(typeof(DomainType), domainType)) throw new InvalidEnumArgumentException("Value is not a RasterAlgThreshType", (int)domainType, typeof(DomainType));
            Type = domainType;
            // Picks the first DomainFieldType, in enum declaration order, that
            // IsFieldTypeSupported accepts; First throws if the subclass accepts none.
            FieldType = Enum.GetValues(FieldTypeType).Cast<DomainFieldType>().First(IsFieldTypeSupported);
            // These assignments come after FieldType is set, so they replace whatever
            // FieldTypeChanged chose, without passing through the support checks in the property
            // setters.
            mergePolicy = DomainMergePolicy.DefaultValue;
            splitPolicy = DomainSplitPolicy.DefaultValue;
        }
        #endregion Constructors

        #region Public properties

        /// <summary>
        /// Rebuilt by FieldTypeChanged on every FieldType change, so it always matches the current
        /// field type.
        /// </summary>
        public IComparer Comparer
        {
            get { return comparer; }
            protected set { comparer = value; }
        }

        public DomainType Type
        {
            get { return type; }
            protected set { type = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public string OriginalName
        {
            get { return originalName; }
            protected set { originalName = value; }
        }
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        public string OriginalDescription
        {
            get { return originalDescription; }
            protected set { originalDescription = value; }
        }

        public bool ExistsInDatabase
        {
            get { return existsInDatabase; }
            set { existsInDatabase = value; }
        }

        public DomainFieldType FieldType
        {
            get { return fieldType; }
            // Rejects values that are undefined or that the subclass does not support, so
            // fieldType only ever holds a supported type; FieldTypeChanged runs even when the new
            // value equals the old one.
            set
            {
                if (!Enum.IsDefined(FieldTypeType, value) || !IsFieldTypeSupported(value)) throw new InvalidEnumArgumentException("Value is not a DomainFieldType", (int)value, FieldTypeType);
                fieldType = value;
                FieldTypeChanged();
            }
        }
        public DomainMergePolicy MergePolicy
        {
            get { return mergePolicy; }
            set
            {
                // The value must be both a defined enum member and accepted by the subclass, so a
                // policy that fits the enum can still be rejected for the current domain.
                if (!Enum.IsDefined(typeof(DomainMergePolicy), value) || !IsMergePolicySupported(value)) throw new InvalidEnumArgumentException("Value is not a DomainMergePolicy", (int)value, typeof(DomainMergePolicy));
                mergePolicy = value;
            }
        }
        public DomainSplitPolicy SplitPolicy
        {
            get { return splitPolicy; }
            set
            {
                if (!Enum.IsDefined(typeof(DomainSplitPolicy), value) || !IsSplitPolicySupported(value)) throw new InvalidEnumArgumentException("Value is not a DomainSplitPolicy", (int)value, typeof(DomainSplitPolicy));
                splitPolicy = value;
            }
        }

        /// <summary>
        /// Groups the four numeric field types into Numeric, so Single and Integer fields report
        /// the same value type.
        /// </summary>
        public DomainValueType ValueType
        {
            get
            {
                switch (fieldType)
                {
                    case DomainFieldType.SmallInteger:
                    case DomainFieldType.Integer:
                    case DomainFieldType.Single:
                    case DomainFieldType.Double: return DomainValueType.Numeric;
                    case DomainFieldType.String: return DomainValueType.Text;
                    case DomainFieldType.Date: return DomainValueType.Date;
                    default: return DomainValueType.Unknown;
                }
            }
        }
        #endregion

        #region Internal static methods
        /// <summary>
        /// Dispatches on the ArcGIS runtime type: coded-value domains and range domains go to their
        /// own factories, and any other domain kind throws.
        /// </summary>
        internal static Domain FromDomain(ArcGIS.Core.Data.Domain domain)
        {
            if (domain is ArcGIS.Core.Data.CodedValueDomain)
                return CodedDomain.FromCodedValueDomain(domain as ArcGIS.Core.Data.CodedValueDomain);
            if (domain is ArcGIS.Core.Data.RangeDomain)
                return RangeDomain.FromRangeDomain(domain as ArcGIS.Core.Data.RangeDomain);
            throw new ArgumentException("Unknown Domain type", "Type = {0}");
        }
        #endregion Internal static methods

        #region Public methods
        /// <summary>
        /// Takes the snapshot that DoesNeedSave and Reset compare against; it should be called once
        /// the current name and description are stored.
        /// </summary>
        public void ApplyNameAndDescription()
        {
            originalName = Name;
            originalDescription = Description;
        }
        /// <summary>
        /// After this, a stored domain with a non-null Name or Description reports DoesNeedSave as
        /// true, because the snapshot is null.
        /// </summary>
        public virtual void DropOriginalState()
        {
            originalName = null;
            originalDescription = null;
        }
        /// <summary>
        /// A domain not yet in the database always needs saving; otherwise only a name or
        /// description differing from the snapshot counts, compared as strings by value.
        /// </summary>
        public virtual bool DoesNeedSave()
        {
            if (!ExistsInDatabase) return true;
            return originalName != Name || originalDescription != Description;
        }
        /// <summary>
        /// Does nothing for a domain not in the database, so new domains keep their edited name and
        /// description.
        /// </summary>
        public virtual void Reset()
        {
            if (!ExistsInDatabase) return;
            Name = originalName;
            Description = originalDescription;
        }
        #endregion Public methods

        #region Protected static methods
        /// <summary>
        /// Maps a field type to the CLR TypeCode its values must carry; IsCompatible relies on this
        /// being an exact match, with no widening.
        /// </summary>
        protected static TypeCode GetTypeCode(DomainFieldType fieldType)
        {
            switch (fieldType)
            {
                case DomainFieldType.SmallInteger: return TypeCode.Int16;
                case DomainFieldType.Integer: return TypeCode.Int32;
                case DomainFieldType.Single: return TypeCode.Single;
                case DomainFieldType.Double: return TypeCode.Double;
                case DomainFieldType.String: return TypeCode.String;
                case DomainFieldType.Date: return TypeCode.DateTime;
                // Unsupported field types map to Object, which no IConvertible value reports, so
                // IsCompatible then accepts only null.
                default: return TypeCode.Object;
            }
        }
        #endregion Protected static methods

        #region Public methods
        /// <summary>
        /// Implemented by each subclass to test whether a value lies in the domain.
        /// </summary>
        public abstract bool MemberOf(object value);
        /// <summary>
        /// Subclasses can narrow this list; the constructor and the FieldType setter both consult
        /// it.
        /// </summary>
        public virtual bool IsFieldTypeSupported(DomainFieldType fieldType)
        {
            switch (fieldType)
            {
                case DomainFieldType.SmallInteger:
                case DomainFieldType.Integer:
                case DomainFieldType.Single:
                case DomainFieldType.Double:
                case DomainFieldType.String:
                case DomainFieldType.Date: return true;
                default: return false;
            }
        }
        public abstract bool IsMergePolicySupported(DomainMergePolicy mergePolicy);
        public abstract bool IsSplitPolicySupported(DomainSplitPolicy splitPolicy);
        /// <summary>
        /// Converts a value to the current field type, returning false when no conversion applies;
        /// null succeeds with a null result.
        /// </summary>
        public bool TryChangeType(object value, out object convertedValue)
        {
            convertedValue = null;
            if (value == null) return true;
            // Values that do not implement IConvertible report Object and fall through to the
            // false return.
            TypeCode vt = Convert.GetTypeCode(value);
            if (vt != TypeCode.Empty)
            {
                switch (vt)
                {
                    case TypeCode.Int16: return TryChangeType((short)value, out convertedValue);
                    case TypeCode.Int32: return TryChangeType((int)value, out convertedValue);
                    // There is no long overload, so C# overload resolution sends the long to the
                    // float overload.
                    case TypeCode.Int64: return TryChangeType((long)value, out convertedValue);
                    case TypeCode.Single: return TryChangeType((float)value, out convertedValue);
                    case TypeCode.Double: return TryChangeType((double)value, out convertedValue);
                    case TypeCode.String: return TryChangeType((string)value, out convertedValue);
                    case TypeCode.DateTime: return TryChangeType((DateTime)value, out convertedValue);
                }
            }
            return false;
        }
        #endregion Public methods
        #region Protected methods
        /// <summary>
        /// Picks a comparer that unboxes values as the field's own CLR type, so values handed to it
        /// must already carry that type, for instance after TryChangeType.
        /// </summary>
        protected virtual void FieldTypeChanged()
        {
            switch (fieldType)
            {
                case DomainFieldType.SmallInteger: comparer = ComparerEx.FromExpression<short>((a, b) => a.CompareTo(b)); break;
                case DomainFieldType.Integer: comparer = ComparerEx.FromExpression<int>((a, b) => a.CompareTo(b)); break;
                case DomainFieldType.Single: comparer = ComparerEx.FromExpression<float>((a, b) => a.CompareTo(b)); break;
                case DomainFieldType.Double: comparer = ComparerEx.FromExpression<double>((a, b) => a.CompareTo(b)); break;
                case DomainFieldType.String: comparer = ComparerEx.FromExpression<string>((a, b) => a.CompareTo(b)); break;
                case DomainFieldType.Date: comparer = ComparerEx.FromExpression<DateTime>((a, b) => a.CompareTo(b)); break;
                default: comparer = System.Collections.Comparer.Default; break;
            }
            // A field type change can make the current policy invalid; in that case the first
            // accepted policy in enum declaration order is chosen, and First throws if there is
            // none.
            if (!IsMergePolicySupported(mergePolicy))
                mergePolicy = Enum.GetValues(typeof(DomainMergePolicy)).Cast<DomainMergePolicy>().First(IsMergePolicySupported);
            if (!IsSplitPolicySupported(splitPolicy))
                splitPolicy = Enum.GetValues(typeof(DomainSplitPolicy)).Cast<DomainSplitPolicy>().First(IsSplitPolicySupported);
        }
        /// <summary>
        /// Null counts as compatible because Convert.GetTypeCode(null) is Empty. Otherwise the type
        /// must match exactly: an int value on a Double field gives Int32 against Double and fails.
        /// </summary>
        protected bool IsCompatible(object value)
        {
            TypeCode vt = Convert.GetTypeCode(value);
            return vt == TypeCode.Empty || vt == GetTypeCode(fieldType);
        }
        /// <summary>
        /// Throws rather than converting; callers that want conversion use TryChangeType first.
        /// </summary>
        protected void VerifyValueType(object value)
        {
            if (!IsCompatible(value)) throw new ArgumentException("The value's type is not compatible with the Field Type", "Value = {0} (Type = {1})");
        }

        /// <summary>
        /// Parses text into the field type. Numeric parsing goes through the TryTo* extensions, and
        /// a failed parse gives false with a null result.
        /// </summary>
        private bool TryChangeType(string value, out object convertedValue)
        {
            string[] dateTimeFormats;
            convertedValue = null;
            switch (fieldType)
            {
                case DomainFieldType.SmallInteger:
                    if (!value.TryToInt16(out var s16)) return false;
                    convertedValue = s16;
                    return true;
                case DomainFieldType.Integer:
                    if (!value.TryToInt32(out var s32)) return false;
                    convertedValue = s32;
                    return true;
                case DomainFieldType.Single:
                    if (!value.TryToSingle(out var s)) return false;
                    convertedValue = s;
                    return true;
                case DomainFieldType.Double:
                    if (!value.TryToDouble(out var d)) return false;
                    convertedValue = d;
                    return true;
                case DomainFieldType.String:
                    convertedValue = value;
                    return true;
                case DomainFieldType.Date:
                    // Date parsing needs the format provider from Langauge.langPT; without one the
                    // conversion fails rather than falling back to another culture.
                    var formatInfo = Langauge.langPT.Format;
                    if(formatInfo == null)
                    {
                        return false;
                    }
                    dateTimeFormats = formatInfo.GetAllDateTimePatterns().Concat(new[] { "DateTimeFormat" }).ToArray();
                    // Only exact matches to one of the listed patterns parse. With
                    // NoCurrentDateDefault, a string holding only a time gets the date 0001-01-01
                    // instead of today.
                    if (!DateTime.TryParseExact(value, dateTimeFormats, formatInfo, DateTimeStyles.NoCurrentDateDefault, out var dt)) return false;
                    convertedValue = dt;
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Dates convert only to Date, kept as they are, or to String, written as year-month-day
        /// digits; numeric field types return false.
        /// </summary>
        private bool TryChangeType(DateTime value, out object convertedValue)
        {
            convertedValue = null;
            switch (fieldType)
            {
                case DomainFieldType.Date: convertedValue = value; return true;
                case DomainFieldType.String:
                    convertedValue = value.ToString("yyyy-MM-dd", Langauge.langPT.Format);
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Narrowing checks run before each cast, so out-of-range values return false instead of
        /// wrapping. NaN fails every comparison and is rejected too. The casts truncate toward
        /// zero: 3.7 becomes 3, and 32767.5 fails the short check.
        /// </summary>
        private bool TryChangeType(double value, out object convertedValue)
        {
            convertedValue = null;
            switch (fieldType)
            {
                case DomainFieldType.SmallInteger:
                    if (!(value >= short.MinValue && value <= short.MaxValue)) return false;
                    convertedValue = (short)value;
                    return true;
                case DomainFieldType.Integer:
                    if (!(value >= int.MinValue && value <= int.MaxValue)) return false;
                    convertedValue = (int)value;
                    return true;
                case DomainFieldType.Single:
                    if (!(value >= float.MinValue && value <= float.MaxValue)) return false;
                    convertedValue = (float)value;
                    return true;
                case DomainFieldType.Double:
                    convertedValue = value;
                    return true;
                case DomainFieldType.String:
                    // The invariant culture keeps the decimal separator as a dot whatever the
                    // thread culture.
                    convertedValue = value.ToString(CultureInfo.InvariantCulture);
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Every numeric target can hold any short, so no range check is needed; Date fields return
        /// false.
        /// </summary>
        private bool TryChangeType(short value, out object convertedValue)
        {
            convertedValue = null;
            switch (fieldType)
            {
                case DomainFieldType.SmallInteger: convertedValue = value; return true;
                case DomainFieldType.Integer: convertedValue = (int)value; return true;
                case DomainFieldType.Single: convertedValue = (float)value; return true;
                case DomainFieldType.Double: convertedValue = (double)value; return true;
                case DomainFieldType.String: convertedValue = value.ToString(CultureInfo.InvariantCulture); return true;
            }
            return false;
        }
        /// <summary>
        /// Only the SmallInteger target can overflow, so it alone is range-checked; with the int
        /// 40000, for example, the check against short.MaxValue 32767 fails and false is returned.
        /// </summary>
        private bool TryChangeType(int value, out object convertedValue)
        {
            convertedValue = null;
            switch (fieldType)
            {
                case DomainFieldType.SmallInteger:
                    if (!(value >= short.MinValue && value <= short.MaxValue)) return false;
                    convertedValue = (short)value;
                    return true;
                case DomainFieldType.Integer: convertedValue = value; return true;
                case DomainFieldType.Single: convertedValue = (float)value; return true;
                case DomainFieldType.Double: convertedValue = (double)value; return true;
                case DomainFieldType.String: convertedValue = value.ToString(CultureInfo.InvariantCulture); return true;
            }
            return false;
        }
        /// <summary>
        /// Like the double overload, but the Single target needs no check because the value is
        /// already a float.
        /// </summary>
        private bool TryChangeType(float value, out object convertedValue)
        {
            convertedValue = null;
            switch (fieldType)
            {
                case DomainFieldType.SmallInteger:
                    if (!(value >= short.MinValue && value <= short.MaxValue)) return false;
                    convertedValue = (short)value;
                    return true;
                case DomainFieldType.Integer:
                    if (!(value >= int.MinValue && value <= int.MaxValue)) return false;
                    convertedValue = (int)value;
                    return true;
                case DomainFieldType.Single: convertedValue = value; return true;
                case DomainFieldType.Double: convertedValue = (double)value; return true;
                case DomainFieldType.String: convertedValue = value.ToString(CultureInfo.InvariantCulture); return true;
            }
            return false;
        }

        #endregion Protected methods
        #region Public methods
        /// <summary>
        /// Each boxed default carries the CLR type GetTypeCode expects, so it passes IsCompatible;
        /// a String field defaults to null, which IsCompatible also accepts.
        /// </summary>
        public object GetDefaultValue()
        {
            switch (FieldType)
            {
                case DomainFieldType.SmallInteger: return (short)0;
                case DomainFieldType.Integer: return 0;
                case DomainFieldType.Single: return 0.0f;
                case DomainFieldType.Double: return 0.0;
                case DomainFieldType.String: return null;
                case DomainFieldType.Date: return DefaultDate;
                default: return null;
            }
        }
        #endregion Public methods
    }
}
