/*
 * Internal choice between ReadOnly, which is 0 and the default, and Editable, which is 1.
 */
namespace SoldeVik.TelroDor.UI.View.SmartCatalog
{
	internal enum NameEditingType
	{
		ReadOnly = 0,
		Editable = 1
	}
}
