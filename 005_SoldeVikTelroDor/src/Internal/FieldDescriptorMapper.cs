/*
 * Copies each property of a field definition onto a new FieldDescriptor, one assignment per
 * property. Two values are derived rather than copied: the domain is reduced to its name, and the
 * description is read through FieldMetadataReader instead of from the field itself.
 */
using SoldeVik.Core.Data.Fields;

namespace SoldeVik.TelroDor.Internal
{
	internal static class FieldDescriptorMapper
	{
		/// <summary>
		/// A null field throws NullReferenceException at the first property read, before any
		/// descriptor is returned.
		/// </summary>
		public static FieldDescriptor FromField(IFieldDefinition field)
		{
			var descriptor = new FieldDescriptor();
			descriptor.Name = field.Name;
			descriptor.AliasName = field.AliasName;
			descriptor.FieldType = field.FieldType;
			descriptor.Length = field.Length;
			descriptor.Precision = field.Precision;
			descriptor.Scale = field.Scale;
			descriptor.IsNullable = field.IsNullable;
			descriptor.IsEditable = field.IsEditable;
			descriptor.IsRequired = field.IsRequired;
			descriptor.DefaultValue = field.DefaultValue;
			descriptor.ModelName = field.ModelName;
			descriptor.IsDomainFixed = field.IsDomainFixed;

			FieldDomain domain = field.Domain;
			// A field without a domain gets a null DomainName instead of an exception.
			descriptor.DomainName = domain == null ? null : domain.Name;

			descriptor.IsSystemField = field.IsSystemField;
			descriptor.Index = field.Index;
			descriptor.Description = FieldMetadataReader.GetDescription(field);
			return descriptor;
		}
	}
}
