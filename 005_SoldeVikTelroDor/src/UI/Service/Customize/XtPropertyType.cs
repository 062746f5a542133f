/*
 * Lists sixteen property kinds, covering plain values such as String, Int and Bool alongside
 * folders, files, colors and schemes.
 */
using System;

namespace SoldeVik.TelroDor.UI.Service.Customize
{
	public enum XtPropertyType
	{
		String,
		Int,
		Double,
		SpatialReference,
		Enum,
		Symbol,
		Bool,
		AddField,
		Directory,
		Color,
		ColorScheme,
		SmartAddDataFilters,
		MetadataTemplateCustomizer,
		UIScale,
		Folder,
		File
	}
}
