using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using ArcGIS.Core.Data;
using SoldeVik.TelroDor.Enums;

namespace SoldeVik.TelroDor.Internal
{
	///<summary>Represents an open Geodatabase domain.</summary>
	[DebuggerDisplay("Type = {Type}")]
	public abstract class DomainDefinition
	{
		#region Fields

		///<summary>The .NET type for <see cref="XTools.TelroDor.Enums.DomainFieldType"/></summary>
		private static readonly Type FieldTypeEnumType = typeof(DomainFieldType);

		///<summary>Date + time format string.</summary>
		public const string DateTimeFormat = "dd/MM/yyyy HH:mm:ss";

		///<summary>Date format string.</summary>
		public const string DateFormat = "dd/MM/yyyy";

		///<summary>Time format string.</summary>
		public const string TimeFormat = "HH:mm:ss";

		///<summary>Backing field for the <see cref="FieldType"/> property.</summary>
		private DomainFieldType fieldType;

		///<summary>Backing field for the <see cref="MergePolicy"/> property.</summary>
		private DomainMergePolicy mergePolicy;

		///<summary>Backing field for the <see cref="SplitPolicy"/> property.</summary>
		private DomainSplitPolicy splitPolicy;

		///<summary>Backing field for the <see cref="Comparer"/> property.</summary>
		private IComparer comparer;

		///<summary>Backing field for the <see cref="Type"/> property.</summary>
		private DomainType type;

		///<summary>Backing field for the <see cref="Name"/> property.</summary>
		private string name;

		///<summary>Backing field for the <see cref="OriginalName"/> property.</summary>
		private string originalName;

		///<summary>Backing field for the <see cref="Description"/> property.</summary>
		private string description;

		///<summary>Backing field for the <see cref="OriginalDescription"/> property.</summary>
		private string originalDescription;

		///<summary>Backing field for the <see cref="IsEnabled"/> property.</summary>
		private bool isEnabled;

		///<summary>Backing field for the <see cref="DefaultMergePolicy"/> property.</summary>
		private DomainMergePolicy defaultMergePolicy;

		///<summary>Backing field for the <see cref="DefaultSplitPolicy"/> property.</summary>
		private DomainSplitPolicy defaultSplitPolicy;

		#endregion

		#region Constructor

		///<summary>Creates a new open domain.</summary>
		///<param name="type">The domain type.</param>
		protected DomainDefinition(DomainType type)
		{
			// Validate type.
			if (!Enum.IsDefined(typeof(DomainType), type))
				throw EnumArgumentFactory.cvqe(StringResourceDecoder.Decrypt("", 58011), (int)type, typeof(DomainType));

			// Set domain type.            
			Type = type;

			// Set default field type value.
			FieldType = Enum.GetValues(FieldTypeEnumType).Cast<DomainFieldType>().First(IsValidFieldType);
			mergePolicy = DomainMergePolicy.DefaultValue;
			splitPolicy = DomainSplitPolicy.DefaultValue;
		}

		#endregion

		#region Properties

		///<summary>Comparer instance to use when comparing values from this domain.</summary>
		public IComparer Comparer
		{
			get => comparer;
			protected set => comparer = value;
		}

		///<summary>The domain type. Implementations are responsible for updating this property.</summary>
		public DomainType Type
		{
			get => type;
			protected set => type = value;
		}

		///<summary>The domain's name.</summary>
		public string Name
		{
			get => name;
			set => name = value;
		}

		///<summary>The domain's original name.</summary>
		public string OriginalName
		{
			get => originalName;
			set => originalName = value;
		}

		///<summary>The domain's description.</summary>
		public string Description
		{
			get => description;
			set => description = value;
		}

		///<summary>The domain's owner (the database user who created it).</summary>
		public string Owner { get; set; }

		///<summary>The domain's original description.</summary>
		public string OriginalDescription
		{
			get => originalDescription;
			set => originalDescription = value;
		}

		///<summary>Gets or sets a value indicating whether the domain is enabled.</summary>
		public bool IsEnabled
		{
			get => isEnabled;
			set => isEnabled = value;
		}

		///<summary>The type of values expected for this domain</summary>
		public DomainFieldType FieldType
		{
			get => fieldType;
			set
			{
				// Validate value.
				if (!Enum.IsDefined(typeof(DomainFieldType), value) || !IsValidFieldType(value))
					throw EnumArgumentFactory.cvqe(StringResourceDecoder.Decrypt("", 57698), (int)value, typeof(DomainFieldType));

				// All good, assign the value.
				fieldType = value;

				// Update the comparer.
				InitializeDefaults();
			}
		}

		///<summary>Merge policy when merging any value in this domain.</summary>
		public DomainMergePolicy MergePolicy
		{
			get => mergePolicy;
			set
			{
				// Validate value.
				if (!Enum.IsDefined(typeof(DomainMergePolicy), value) || !IsValidMergePolicy(value))
					throw EnumArgumentFactory.cvqe(StringResourceDecoder.Decrypt("", 60083), (int)value, typeof(DomainMergePolicy));

				// All good, assign the value.
				mergePolicy = value;
			}
		}

		///<summary>Original merge policy when merging any value in this domain.</summary>
		public DomainMergePolicy DefaultMergePolicy
		{
			get => defaultMergePolicy;
			protected set => defaultMergePolicy = value;
		}

		///<summary>Split policy when splitting any value in this domain.</summary>
		public DomainSplitPolicy SplitPolicy
		{
			get => splitPolicy;
			set
			{
				// Validate value.
				if (!Enum.IsDefined(typeof(DomainSplitPolicy), value) || !IsValidSplitPolicy(value))
					throw EnumArgumentFactory.cvqe(StringResourceDecoder.Decrypt("", 62629), (int)value, typeof(DomainSplitPolicy));

				// All good, assign the value.
				splitPolicy = value;
			}
		}

		///<summary>Original split policy when splitting any value in this domain.</summary>
		public DomainSplitPolicy DefaultSplitPolicy
		{
			get => defaultSplitPolicy;
			protected set => defaultSplitPolicy = value;
		}

		///<summary>The type of values handled by this domain.</summary>
		public DomainValueType ValueType => fieldType.ToDomainValueType();
		#endregion

		///<summary>Converts an ESRI <see cref="ArcGIS.Core.Data.Domain"/> instance to an open domain.</summary>
		///<param name="domain">The instance to convert to an open domain.</param>
		///<returns>The open domain.</returns>
		internal static DomainDefinition FromArcGISDomain(Domain domain)
		{
			switch (domain)
			{
				case CodedValueDomain codedDomain:
					return new CodedValueDomain2(codedDomain);

				case RangeDomain rangeDomain:
					return new RangeDomainImpl(rangeDomain);

				default:
					throw SingletonHolder2776.CreateArgumentException(StringResourceDecoder.Decrypt("", 61005), StringResourceDecoder.Decrypt("", 58480));
			}
		}

		#region Methods

		///<summary>Checks whether the specified value is valid for this domain.</summary>
		///<param name="value">The value to check.</param>
		///<returns><see langword="true"/> if the value is valid.</returns>
		public abstract bool IsValidValue(object value);

		///<summary>Checks whether the specified merge policy is valid for this domain.</summary>
		///<param name="policy">The merge policy to check.</param>
		///<returns><see langword="true"/> if the merge policy is valid.</returns>
		public abstract bool IsValidMergePolicy(DomainMergePolicy policy);

		///<summary>Checks whether the specified split policy is valid for this domain.</summary>
		///<param name="policy">The split policy to check.</param>
		///<returns><see langword="true"/> if the split policy is valid.</returns>
		public abstract bool IsValidSplitPolicy(DomainSplitPolicy policy);

		///<summary>Stores the current values as the original values.</summary>
		public void ApplyDomainSettings()
		{
			OriginalName = Name;
			OriginalDescription = Description;
			DefaultMergePolicy = MergePolicy;
			DefaultSplitPolicy = SplitPolicy;
		}

		///<summary>Resets the original values on this domain instance.</summary>
		public virtual void ResetState()
		{
			OriginalName = null;
			OriginalDescription = null;
			DefaultMergePolicy = DomainMergePolicy.DefaultValue;
			DefaultSplitPolicy = DomainSplitPolicy.DefaultValue;
		}

		///<summary>Indicates whether the current <see cref="DomainDefinition"/> is modified.</summary>
		/// <returns><see langword="true"/> if so and <see langword="false"/> otherwise.</returns>
		public virtual bool IsModified()
		{
			// Check the enabled state.
			if (!IsEnabled)
				return true;

			// Compare props.
			if (Name != OriginalName)
				return true;

			if (Description != OriginalDescription)
				return true;

			if (MergePolicy != DefaultMergePolicy)
				return true;

			if (SplitPolicy != DefaultSplitPolicy)
				return true;

			return false;
		}

		///<summary>Restores the current values from the original values.</summary>
		public virtual void RestoreOriginals()
		{
			if (!IsEnabled)
				return;

			Name = OriginalName;
			Description = OriginalDescription;
			MergePolicy = DefaultMergePolicy;
			SplitPolicy = DefaultSplitPolicy;
		}

		///<summary>Checks if the current domain can be set to the <paramref name="newFieldType"/>.</summary>
		///<param name="newFieldType">The field type to validate against.</param>
		///<returns><see langword="true"/> if the domain can be set to the specified field type.</returns>
		public virtual bool IsValidFieldType(DomainFieldType newFieldType)
		{
			return SingletonHolder4145.cyqa().Contains(newFieldType);
		}

		///<summary>Updates the <see cref="Comparer"/> to use the <see cref="IComparer"/> that fits the current value type.</summary>
		protected virtual void InitializeDefaults()
		{
			IComparer comp;

			// Create a matching comparer.
			switch (fieldType)
			{
				case DomainFieldType.SmallInteger:
					comp = Comparer<short>.Default;
					break;

				case DomainFieldType.Integer:
					comp = Comparer<int>.Default;
					break;

				case DomainFieldType.Single:
					comp = Comparer<float>.Default;
					break;

				case DomainFieldType.Double:
					comp = Comparer<double>.Default;
					break;

				case DomainFieldType.String:
					comp = StringComparer.CurrentCultureIgnoreCase;
					break;

				case DomainFieldType.Date:
					comp = Comparer<DateTime>.Default;
					break;

				case DomainFieldType.BigInteger:
					comp = Comparer<long>.Default;
					break;

				case DomainFieldType.DateOnly:
					comp = Comparer<DateOnly>.Default;
					break;

				case DomainFieldType.TimeOnly:
					comp = Comparer<TimeOnly>.Default;
					break;

				default:
					comp = System.Collections.Comparer.Default;
					break;
			}

			// Assign it.
			Comparer = comp;

			// Update merge policy if needed.
			if (!IsValidMergePolicy(mergePolicy))
				mergePolicy = EnumHelper.GetValues<DomainMergePolicy>().First(IsValidMergePolicy);

			// Update split policy if needed.
			if (!IsValidSplitPolicy(splitPolicy))
				splitPolicy = EnumHelper.GetValues<DomainSplitPolicy>().First(IsValidSplitPolicy);
		}

		///<summary>Validates that the specified value has the type expected for this domain.</summary>
		///<param name="value">The value to check.</param>
		///<returns><see langword="true"/> if the value is of expected type, <see langword="false"/> otherwise.</returns>
		protected bool IsTypeCodeMatch(object value)
		{
			// Determine the value's type code.
			TypeCode aCode = Convert.GetTypeCode(value);

			// A null value is always accepted.
			if (aCode == TypeCode.Empty)
				return true;

			// Determine type code.
			TypeCode bCode = fieldType.ToTypeCode();

			return aCode == bCode;
		}

		///<summary>Validates that the specified value has the type expected for this domain, and throws en exception if not.</summary>
		/// <param name="value">The value to check.</param>
		protected void VerifyValueType(object value)
		{
			if (!IsTypeCodeMatch(value))
				throw SingletonHolder2776.CreateArgumentException(StringResourceDecoder.Decrypt("", 58503), StringResourceDecoder.Decrypt("", 59250));
		}

		///<summary>Returns the default value for this domain.</summary>
		///<returns>The default value.</returns>
		public object GetDefaultValue()
		{
			if (!InstanceHolder0014.epjb().TryGetValue(FieldType, out object o))
				return null;

			return o;
		}

		///<summary>Tries to convert the specified value to a value of the correct type for this domain.</summary>
		///<param name="value">The value to convert.</param>
		///<param name="newValue">The converted value, if the conversion succeeded.</param>
		///<returns><see langword="true"/> if the value was succesfully converted, <see langword="false"/> if the value cannot be converted.</returns>
		public bool TryConvertValue(object value, out object newValue)
		{
			switch (value)
			{
				case short v: return TryConvertFromInt16(v, out newValue);
				case int v: return TryConvertFromInt32(v, out newValue);
				case long v: return TryConvertFromInt64(v, out newValue);
				case float v: return TryConvertFromSingle(v, out newValue);
				case double v: return TryConvertFromDouble(v, out newValue);
				case string v: return TryConvertFromString(v, out newValue);
				case DateTime v: return TryConvertFromDateTime(v, out newValue);
				case DateOnly v: return TryConvertFromDateOnly(v, out newValue);
				case TimeOnly v: return TryConvertFromTimeOnly(v, out newValue);
				default:
					newValue = null;
					return false;
			}
		}

		///<summary>Tries to convert the specied value to a value of the correct type for this domain.</summary>
		///<param name="value">The value to convert.</param>
		///<param name="newValue">The converted value, if the conversion succeeded.</param>
		///<returns><see langword="true"/> if the value was succesfully converted, <see langword="false"/> if the value cannot be converted.</returns>
		private bool TryConvertFromInt16(short value, out object newValue)
		{
			newValue = null;

			switch (fieldType)
			{
				case DomainFieldType.SmallInteger:
					newValue = value;
					return true;

				case DomainFieldType.Integer:
					newValue = (int)value;
					return true;

				case DomainFieldType.Single:
					newValue = (float)value;
					return true;

				case DomainFieldType.Double:
					newValue = (double)value;
					return true;

				case DomainFieldType.String:
					newValue = value.ToString(StaticHolder140.cwii());
					return true;

				case DomainFieldType.Date:
					break;

				case DomainFieldType.BigInteger:
					newValue = (long)value;
					return true;
			}

			return false;
		}

		///<summary>Tries to convert the specied value to a value of the correct type for this domain.</summary>
		///<param name="value">The value to convert.</param>
		///<param name="newValue">The converted value, if the conversion succeeded.</param>
		///<returns><see langword="true"/> if the value was succesfully converted, <see langword="false"/> if the value cannot be converted.</returns>
		private bool TryConvertFromInt32(int value, out object newValue)
		{
			newValue = null;

			switch (fieldType)
			{
				case DomainFieldType.SmallInteger:
					if (value < Int16.MinValue || value > Int16.MaxValue)
						break;

					newValue = (short)value;
					return true;

				case DomainFieldType.Integer:
					newValue = value;
					return true;

				case DomainFieldType.Single:
					newValue = (float)value;
					return true;

				case DomainFieldType.Double:
					newValue = (double)value;
					return true;

				case DomainFieldType.String:
					newValue = value.ToString(StaticHolder140.cwii());
					return true;

				case DomainFieldType.Date:
					break;

				case DomainFieldType.BigInteger:
					newValue = (long)value;
					return true;
			}

			return false;
		}

		///<summary>Tries to convert the specified value to a value of the correct type for this domain.</summary>
		///<param name="value">The value to convert.</param>
		///<param name="newValue">The converted value, if the conversion succeeded.</param>
		///<returns><see langword="true"/> if the value was succesfully converted, <see langword="false"/> if the value cannot be converted.</returns>
		private bool TryConvertFromInt64(long value, out object newValue)
		{
			newValue = null;

			switch (fieldType)
			{
				case DomainFieldType.SmallInteger:
					if (value < Int16.MinValue || value > Int16.MaxValue)
						break;

					newValue = (short)value;
					return true;

				case DomainFieldType.Integer:
					if (value < Int32.MinValue || value > Int32.MaxValue)
						break;

					newValue = (int)value;
					return true;

				case DomainFieldType.Single:
					newValue = (float)value;
					return true;

				case DomainFieldType.Double:
					newValue = (double)value;
					return true;

				case DomainFieldType.String:
					newValue = value.ToString(StaticHolder140.cwii());
					return true;

				case DomainFieldType.Date:
					break;

				case DomainFieldType.BigInteger:
					newValue = value;
					return true;
			}

			return false;
		}

		///<summary>Tries to convert the specified value to a value of the correct type for this domain.</summary>
		///<param name="value">The value to convert.</param>
		///<param name="newValue">The converted value, if the conversion succeeded.</param>
		///<returns><see langword="true"/> if the value was succesfully converted, <see langword="false"/> if the value cannot be converted.</returns>
		private bool TryConvertFromSingle(float value, out object newValue)
		{
			newValue = null;

			switch (fieldType)
			{
				case DomainFieldType.SmallInteger:
					if (!(value >= Int16.MinValue) || !(value <= Int16.MaxValue))
						break;

					newValue = (short)value;
					return true;

				case DomainFieldType.Integer:
					if (!(value >= Int32.MinValue) || !(value <= Int32.MaxValue))
						break;

					newValue = (int)value;
					return true;

				case DomainFieldType.Single:
					newValue = value;
					return true;

				case DomainFieldType.Double:
					newValue = (double)value;
					return true;

				case DomainFieldType.String:
					newValue = value.ToString(StaticHolder140.cwii());
					return true;

				case DomainFieldType.Date:
					break;

				case DomainFieldType.BigInteger:
					if (!(value >= Int64.MinValue))
						break;

					if (!(value <= Int64.MaxValue))
						break;

					newValue = (long)value;
					return true;
			}

			return false;
		}

		///<summary>Tries to convert the specified value to a value of the correct type for this domain.</summary>
		///<param name="value">The value to convert.</param>
		///<param name="newValue">The converted value, if the conversion succeeded.</param>
		///<returns><see langword="true"/> if the value was succesfully converted, <see langword="false"/> if the value cannot be converted.</returns>
		private bool TryConvertFromDouble(double value, out object newValue)
		{
			newValue = null;

			switch (fieldType)
			{
				case DomainFieldType.SmallInteger:
					if (!(value >= Int16.MinValue))
						break;

					if (!(value <= Int16.MaxValue))
						break;

					newValue = (short)value;
					return true;

				case DomainFieldType.Integer:
					if (!(value >= Int32.MinValue))
						break;

					if (!(value <= Int32.MaxValue))
						break;

					newValue = (int)value;
					return true;

				case DomainFieldType.Single:
					if (!(value >= Single.MinValue))
						break;

					if (!(value <= Single.MaxValue))
						break;

					newValue = (float)value;
					return true;

				case DomainFieldType.Double:
					newValue = value;
					return true;

				case DomainFieldType.String:
					newValue = value.ToString(StaticHolder140.cwii());
					return true;

				case DomainFieldType.Date:
					break;

				case DomainFieldType.BigInteger:
					if (!(value >= Int64.MinValue))
						break;

					if (!(value <= Int64.MaxValue))
						break;

					newValue = (long)value;
					return true;
			}

			return false;
		}

		///<summary>Tries to convert the specified valueto a value of the correct type for this domain.</summary>
		///<param name="value">The value to convert.</param>
		///<param name="newValue">The converted value, if the conversion succeeded.</param>
		///<returns><see langword="true"/> if the value was succesfully converted, <see langword="false"/> if the value cannot be converted.</returns>
		private bool TryConvertFromString(string value, out object newValue)
		{
			newValue = null;

			switch (fieldType)
			{
				case DomainFieldType.SmallInteger:
					if (!Int16.TryParse(value, out Int16 smallIntegerValue))
						break;

					newValue = smallIntegerValue;
					return true;

				case DomainFieldType.Integer:
					if (!Int32.TryParse(value, out Int32 integerValue))
						break;

					newValue = integerValue;
					return true;

				case DomainFieldType.Single:
					if (!Single.TryParse(value, out Single singleValue))
						break;

					newValue = singleValue;
					return true;

				case DomainFieldType.Double:
					if (!Double.TryParse(value, out Double doubleValue))
						break;

					newValue = doubleValue;
					return true;

				case DomainFieldType.String:
					newValue = value;
					return true;

				case DomainFieldType.Date:
					var formatInfo = SingletonHolder4015.cypa();

					if (formatInfo is null)
						break;

					string[] formats = InstanceHolder0114.epjp(formatInfo).Concat(new string[] { StringResourceDecoder.Decrypt("", 61841) }).ToArray();

					if (!DateTime.TryParseExact(value, formats, formatInfo, DateTimeStyles.NoCurrentDateDefault, out DateTime dateValue))
						break;

					newValue = dateValue;
					return true;

				case DomainFieldType.BigInteger:
					if (!Int64.TryParse(value, out Int64 bigIntegerValue))
						break;

					newValue = bigIntegerValue;
					return true;
			}

			return false;
		}

		///<summary>Tries to convert the specified value to a value of the correct type for this domain.</summary>
		///<param name="value">The value to convert.</param>
		///<param name="newValue">The converted value, if the conversion succeeded.</param>
		///<returns><see langword="true"/> if the value was succesfully converted, <see langword="false"/> if the value cannot be converted.</returns>
		private bool TryConvertFromDateTime(DateTime value, out object newValue)
		{
			newValue = null;

			switch (fieldType)
			{
				case DomainFieldType.SmallInteger:
					break;

				case DomainFieldType.Integer:
					break;

				case DomainFieldType.Single:
					break;

				case DomainFieldType.Double:
					break;

				case DomainFieldType.String:
					newValue = value.ToString(StringResourceDecoder.Decrypt("", 59451), SingletonHolder4015.cypa());
					return true;

				case DomainFieldType.Date:
					newValue = value;
					return true;

				case DomainFieldType.DateOnly:
					newValue = DateOnly.FromDateTime(value);
					return true;

				case DomainFieldType.TimeOnly:
					newValue = TimeOnly.FromDateTime(value);
					return true;

				case DomainFieldType.BigInteger:
					break;
			}

			return false;
		}

		///<summary>Tries to convert the specified value to a value of the correct type for this domain.</summary>
		///<param name="value">The value to convert.</param>
		///<param name="newValue">The converted value, if the conversion succeeded.</param>
		///<returns><see langword="true"/> if the value was succesfully converted, <see langword="false"/> if the value cannot be converted.</returns>
		private bool TryConvertFromDateOnly(DateOnly value, out object newValue)
		{
			newValue = null;

			switch (fieldType)
			{
				case DomainFieldType.String:
					newValue = value.ToString(StringResourceDecoder.Decrypt("", 61463), SingletonHolder4015.cypa());
					return true;

				case DomainFieldType.Date:
					newValue = SelfHolder3233.dwuq(value);
					return true;

				case DomainFieldType.DateOnly:
					newValue = value;
					return true;

				default:
					break;
			}

			return false;
		}

		///<summary>Tries to convert the specified value to a value of the correct type for this domain.</summary>
		///<param name="value">The value to convert.</param>
		///<param name="newValue">The converted value, if the conversion succeeded.</param>
		///<returns><see langword="true"/> if the value was succesfully converted, <see langword="false"/> if the value cannot be converted.</returns>
		private bool TryConvertFromTimeOnly(TimeOnly value, out object newValue)
		{
			newValue = null;

			switch (fieldType)
			{
				case DomainFieldType.String:
					newValue = value.ToString(StringResourceDecoder.Decrypt("", 61839), SingletonHolder4015.cypa());
					return true;

				case DomainFieldType.Date:
					newValue = SelfHolder3243.dwus(value, fzr.OLEBase);
					return true;

				case DomainFieldType.TimeOnly:
					newValue = value;
					return true;

				default:
					break;
			}

			return false;
		}

		#endregion
	}
}
