/*
 * A plain mutable holder that pairs a name with an integer index, with no validation.
 */
namespace SoldeVik.TelroDor.Internal;

internal sealed class NamedIndexItem
{
	private string name;

	private int index;

	public string Name
	{
		get
		{
			return name;
		}
		set
		{
			name = value;
		}
	}

	public int Index
	{
		get
		{
			return index;
		}
		set
		{
			index = value;
		}
	}
}
