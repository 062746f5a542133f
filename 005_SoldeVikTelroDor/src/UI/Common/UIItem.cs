/*
 * Generic item contract that pairs string display fields and a string Value with a typed
 * RealValue.
 */
namespace SoldeVik.TelroDor.UI.Common
{
	public interface UIItem<T>
	{
		string DisplayName    { get; set; }
		string Description    { get; set; }
		string Value          { get; set; }
		T      RealValue      { get; set; }
		bool   HasIcon { get; }
	}
}
