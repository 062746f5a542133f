/*
 * Describes one field's schema for data-contract serialization. Name, type, nullability, length,
 * precision, scale, alias and the high-precision flag go on the wire in Order sequence, while
 * editing and display state stays local.
 */
using System;
using System.Runtime.Serialization;
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.Core.Data.Fields
{
	[DataContract]
	[Serializable]
	public class FieldDescriptor
	{
		[DataMember(Name = "name", Order = 1, IsRequired = true)]
		public string Name{ get; set; }

		[DataMember(Name = "alias", Order = 9)]
		public string Alias{ get; set; }

		[IgnoreDataMember]
		public string ModelName{ get; set; }

		[IgnoreDataMember]
		public FieldType Type{ get; set; }

		/// <summary>
		/// Type travels as its enum name; a string that fails Enum.TryParse is ignored and leaves
		/// Type at its prior value, for example the enum default on a new object.
		/// </summary>
		[DataMember(Name = "type", Order = 2, IsRequired = true)]
		public string TypeStr
		{
			get
			{
				return Type.ToString();
			}
			set
			{
				if (Enum.TryParse(value, out FieldType parsedType))
				{
					Type = parsedType;
				}
			}
		}

		[IgnoreDataMember]
		public bool DomainFixed{ get; set; }

		/// <summary>
		/// Defaults to true when the object is constructed in code.
		/// </summary>
		[DataMember(Name = "isNullable", Order = 3)]
		public bool IsNullable{ get; set; } = true;


		[IgnoreDataMember]
		public bool IsEditable{ get; set; } = true;


		[IgnoreDataMember]
		public bool IsRequired{ get; set; }

		[IgnoreDataMember]
		public bool HasDefaultValue{ get; set; }

		[DataMember(Name = "length", Order = 4)]
		public int Length{ get; set; }

		[DataMember(Name = "scale", Order = 6)]
		public int Scale{ get; set; }

		[DataMember(Name = "precision", Order = 5)]
		public int Precision{ get; set; }

		[IgnoreDataMember]
		public string DomainName{ get; set; }

		[IgnoreDataMember]
		public object DefaultValue{ get; set; }

		[IgnoreDataMember]
		public bool Visible{ get; set; }

		[DataMember(Name = "isHighPrecision", Order = 10)]
		public bool IsHighPrecision{ get; set; }
	}
}
