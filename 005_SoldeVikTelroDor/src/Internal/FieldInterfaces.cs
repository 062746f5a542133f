/*
 * Defines a field's description and current value, and an editable field built on them.
 * IEditableField adds an asynchronous SetValue and Validate to IFieldValue, and IFieldDefinition
 * is a public IEntity. The file also declares row states, record properties, a dataset source and
 * source settings.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal
{
	internal enum RowState
	{
		New = 0,
		Unchanged = 1,
		Edited = 2,
		Removed = 3,
	}

	public interface IFieldDefinition : IEntity
	{
		string Name { get; }
		string AliasName { get; }
		string ModelName { get; }
		SoldeVik.TelroDor.Objects.Data.FieldType FieldType { get; }
		bool IsNullable { get; }
		bool IsRequired { get; }
		bool IsDomainFixed { get; }
		bool IsEditable { get; }
		bool IsManaged { get; }
		int Length { get; }
		int Precision { get; }
		int Scale { get; }
		FieldDomain DomainDefinition { get; }
		object DefaultValue { get; }
		bool IsVisible { get; }
		bool IsSearchable { get; }
		string Description { get; }
		bool IsSystemField { get; }
	}

	/// <summary>
	/// T is declared out (covariant), so a value of a derived type can be used where a base type is
	/// expected; IEditableField cannot be covariant because SetValue takes T as input.
	/// </summary>
	internal interface IFieldValue<out T>
	{
		IValueAsync<IFieldDefinition> Field { get; }
		bool HasValue { get; }
		T Value { get; }
	}

	internal interface IEditableField<T> : IFieldValue<T>, IValidatable2
	{
		Task SetValue(T value);
		IValueAsync<IFieldValue<T>> Values { get; }
	}

	public interface IRecordProperties
	{
		Task<Dictionary<string, string>> GetProperties();
	}

	public interface IDatasetSource2 : IEntity
	{
		string Name { get; }
		string Path { get; }
		IReadOnlyList<FieldDomain> Fields { get; }
	}

	public interface ISourceSettings : IEntity
	{
		IFieldSource2 Source { get; }
		IEnumerable<string> FieldNames { get; }
		SoldeVik.TelroDor.Objects.Geometry.ISpatialReference SpatialReference { get; }
	}
}
