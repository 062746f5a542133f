/*
 * Holds geoprocessing tool names and a field-definition value type used by the helper class. The
 * static constructor of ToolNames fills every name once, each from StringResourceDecoder.Decrypt
 * with its own numeric key. FieldDefinition gathers a field's settings through its constructors or
 * setters, and BuildDefinitionString turns them into one formatted string. An explicit cast to
 * string calls that same method.
 */
using System;

using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal
{
	internal static partial class GeoprocessingHelpers
	{
		public static partial class ToolNames
		{
			/// <summary>
			/// The runtime runs this once, before the first use of any ToolNames member, so every
			/// name is set before a caller can read it.
			/// </summary>
			static ToolNames()
			{
				AddField = StringResourceDecoder.Decrypt("", 62983);
				AddFields = StringResourceDecoder.Decrypt("", 62753);
				SelectLayerTool = StringResourceDecoder.Decrypt("", 58819);
				ClipLayersTool = StringResourceDecoder.Decrypt("", 59755);
				MergeLayersTool = StringResourceDecoder.Decrypt("", 58478);
				DissolveTool = StringResourceDecoder.Decrypt("", 60106);
				ExportTableTool = StringResourceDecoder.Decrypt("", 63356);
				GetCount = StringResourceDecoder.Decrypt("", 57871);
				JoinTablesTool = StringResourceDecoder.Decrypt("", 59399);
				SortRowsTool = StringResourceDecoder.Decrypt("", 59447);
				SummaryTool = StringResourceDecoder.Decrypt("", 61352);
				ConvertDomainTool = StringResourceDecoder.Decrypt("", 60043);
				RenameDataset = StringResourceDecoder.Decrypt("", 60178);
				SplitDomainTool = StringResourceDecoder.Decrypt("", 58116);
				CreateDomainTool = StringResourceDecoder.Decrypt("", 63439);
				Copy = StringResourceDecoder.Decrypt("", 59478);
				DeleteDomainTool = StringResourceDecoder.Decrypt("", 60106);
				AssignDomainTool = StringResourceDecoder.Decrypt("", 58553);
				ToolParameterKey14 = StringResourceDecoder.Decrypt("", 60072);
				AlterFieldTool = StringResourceDecoder.Decrypt("", 61765);
				DeleteFieldTool = StringResourceDecoder.Decrypt("", 59787);
				CalculateFieldTool = StringResourceDecoder.Decrypt("", 59807);
				ListFieldsTool = StringResourceDecoder.Decrypt("", 60490);
				ListDomainsTool = StringResourceDecoder.Decrypt("", 58871);
				SetCodedValuesTool = StringResourceDecoder.Decrypt("", 58626);
				SetRangeTool = StringResourceDecoder.Decrypt("", 61403);
				ExportDomainTool = StringResourceDecoder.Decrypt("", 61716);
				CopyFieldPairTool = StringResourceDecoder.Decrypt("", 59685);
				AddFieldWithLengthTool = StringResourceDecoder.Decrypt("", 57394);
				AddCountFieldTool = StringResourceDecoder.Decrypt("", 58544);
				ImportDomainTool = StringResourceDecoder.Decrypt("", 61330);
				ReadDomainTool = StringResourceDecoder.Decrypt("", 63473);
				ToolParameterKey28 = StringResourceDecoder.Decrypt("", 58273);
				RemoveTableTool = StringResourceDecoder.Decrypt("", 57798);
				CompareTablesTool = StringResourceDecoder.Decrypt("", 63622);
			}
		}

		public sealed class FieldDefinition
		{
			private string name;
			private FieldType type;
			private string alias;
			private int? length;
			private string fieldDescription;
			private string fieldDomain;

			/// <summary>
			/// Leaves every value at its default: Length stays null, Type keeps the enum's default
			/// and NullableField is true from its initializer.
			/// </summary>
			public FieldDefinition()
			{
			}
			/// <summary>
			/// Only a null alias falls back to the name, so an empty alias is kept as given. For
			/// example, new FieldDefinition("Area", t) ends with Alias "Area".
			/// </summary>
			public FieldDefinition(string name, FieldType type, string alias = null)
			{
				Name = name;
				Type = type;
				Alias = alias ?? name;
			}

			public string Name { get => name; set => name = value; }
			public FieldType Type { get => type; set => type = value; }
			public string Alias { get => alias; set => alias = value; }
			public int? Length { get => length; set => length = value; }
			public string FieldDescription { get => fieldDescription; set => fieldDescription = value; }
			public string FieldDomain { get => fieldDomain; set => fieldDomain = value; }

			// The Add Fields tool's names of the same values (GeoprocessingHelpers.4/.6).
			public FieldDefinition(string name, FieldType type, int precision, int scale, int length, string alias, bool nullable, bool required, string domain)
				: this(name, type, alias)
			{
				// Runs after the three-argument constructor, so a null alias has already become
				// the name. Length always gets a value here, so the definition string shows it
				// even when it is 0.
				Length = length; FieldPrecision = precision; FieldScale = scale; NullableField = nullable; FieldRequired = required; FieldDomain = domain;
			}
			/// <summary>
			/// These read-only names just read the settable properties, so a later change to Name
			/// or Length shows through them too.
			/// </summary>
			public string FieldName => Name;
			public FieldType FieldType => Type;
			public string FieldAlias => Alias;
			public int? FieldLength => Length;
			public string Domain => FieldDomain;
			public int FieldPrecision { get; set; }
			public int FieldScale { get; set; }
			/// <summary>
			/// Starts as true, so a definition built without the long constructor counts as
			/// nullable.
			/// </summary>
			public bool NullableField { get; set; } = true;
			public bool FieldRequired { get; set; }
			/// <summary>
			/// Calls an instance method, so casting a null definition throws
			/// NullReferenceException.
			/// </summary>
			public static explicit operator string(FieldDefinition definition) => definition.BuildDefinitionString();

			/// <summary>
			/// Fills the template with name, type display name, alias, length, domain and
			/// description, in that order. A null or empty alias, domain or description, and a null
			/// length, each get the same placeholder from key 57947. Precision, scale, nullability
			/// and the required flag are not part of the string.
			/// </summary>
			public string BuildDefinitionString()
			{
				return string.Format(StringResourceDecoder.Decrypt("", 62456),
					this.Name,
					this.Type.ToDisplayName(0),
					string.IsNullOrEmpty(this.Alias) ? StringResourceDecoder.Decrypt("", 57947) : this.Alias,
					!this.Length.HasValue ? StringResourceDecoder.Decrypt("", 57947) : this.Length.Value.ToString(),
					string.IsNullOrEmpty(this.FieldDomain) ? StringResourceDecoder.Decrypt("", 57947) : this.FieldDomain,
					string.IsNullOrEmpty(this.FieldDescription) ? StringResourceDecoder.Decrypt("", 57947) : this.FieldDescription);
			}
		}
	}
}
