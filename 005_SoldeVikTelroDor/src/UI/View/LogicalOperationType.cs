/*
 * Or, And and Xor, numbered 0 to 2; Or is the default value.
 */
namespace SoldeVik.TelroDor.UI.View
{
	public enum LogicalOperationType
	{
		Or,
		And,
		Xor
	}
}
