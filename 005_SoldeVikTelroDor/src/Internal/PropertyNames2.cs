/*
 * Holds property-name strings grouped by the parameter kind they describe, so code that names a
 * property can share one spelling. Names tied to an interface member are computed once, at type
 * initialization, by ReflectionNameHelper.GetMemberNameWithArg from a lambda that selects that
 * member, with the type argument matching the member's type. The others are nameof of the field
 * itself and so equal the field name. Parameter.AffectsValue uses two of these names to decide
 * whether a named property touches the value.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.UtilityNetwork;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Editing;
using ArcGIS.Desktop.Editing.Templates;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Logging;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal
{
	internal static class PropertyNames2
	{
		public static class ValueProperty
		{
			[return: NotNull]
			public static readonly string Value = ReflectionNameHelper.GetMemberNameWithArg<IBooleanParameter, bool>((parameter) => parameter.Value);
		}

		public static class DatasetProperties
		{
			[return: NotNull]
			public static readonly string Caption = nameof(Caption);

			[return: NotNull]
			public static readonly string DatasetName = nameof(DatasetName);

			[return: NotNull]
			public static readonly string UseSelection = nameof(UseSelection);
		}

		public static class FullNameProperty
		{
			[return: NotNull]
			public static readonly string FullName = ReflectionNameHelper.GetMemberNameWithArg<IFileParameter, string>((parameter) => parameter.FullName);
		}

		public static class FieldProperties2
		{
			[return: NotNull]
			public static readonly string Fields = ReflectionNameHelper.GetMemberNameWithArg<IFieldListParameter, IEnumerable<IFieldDefinition>>((parameter) => parameter.Fields);

			[return: NotNull]
			public static readonly string SelectedField = ReflectionNameHelper.GetMemberNameWithArg<IFieldParameter, IFieldDefinition>((parameter) => parameter.SelectedField);

			[return: NotNull]
			public static readonly string SelectedFields = ReflectionNameHelper.GetMemberNameWithArg<ISelectedFieldsParameter, IEnumerable<IFieldDefinition>>((parameter) => parameter.SelectedFields);
		}

		public static class NumericProperties
		{
			[return: NotNull]
			public static readonly string Interval = ReflectionNameHelper.GetMemberNameWithArg<IRangeParameter, double>((parameter) => parameter.Interval);

			[return: NotNull]
			public static readonly string Maximum = ReflectionNameHelper.GetMemberNameWithArg<IRangeParameter, double>((parameter) => parameter.Maximum);

			[return: NotNull]
			public static readonly string Minimum = ReflectionNameHelper.GetMemberNameWithArg<IRangeParameter, double>((parameter) => parameter.Minimum);

			[return: NotNull]
			public static readonly string NumericFormat = ReflectionNameHelper.GetMemberNameWithArg<IRangeParameter, string>((parameter) => parameter.NumericFormat);

			[return: NotNull]
			public static readonly string Value = ReflectionNameHelper.GetMemberNameWithArg<IRangeParameter, double?>((parameter) => parameter.Value);
		}

		public static class Parameter
		{
			[return: NotNull]
			public static readonly string Name = nameof(Name);

			[return: NotNull]
			public static readonly string ValueAsText = nameof(ValueAsText);

			[return: NotNull]
			public static readonly string Enabled = nameof(Enabled);

			[return: NotNull]
			public static readonly string Visible = nameof(Visible);

			[return: NotNull]
			public static readonly string DisplayValue = nameof(DisplayValue);

			[return: NotNull]
			public static readonly string Label = nameof(Label);

			[return: NotNull]
			public static readonly string IsEditable = nameof(IsEditable);

			public static bool AffectsValue([AllowNull] string propertyName)
			{
				// A null or empty name counts as affecting the value. The == comparisons are
				// ordinal and case-sensitive, so "DisplayValue" returns true but "displayvalue" or
				// "Enabled" returns false.
				var result = string.IsNullOrEmpty(propertyName) || (propertyName == Parameter.ValueAsText) || (propertyName == Parameter.DisplayValue);
				return result;
			}
		}
	}
}
