/*
 * Edits a GUID attribute, turning blank text into null before storing it, and offers a command
 * that fills in a newly generated Guid.
 */
using System;
using System.Windows.Input;
using SoldeVik.TelroDor.Internal;
namespace SoldeVik.TelroDor.UI.ViewModels.IdentifyPro;

public class GuidAttributeViewModel : AttributeViewModel
{
	private ICommand? _newValueCommand;

	public override object Value
	{
		get
		{
			return base.Value;
		}
		set
		{
			// Empty or whitespace-only strings clear the value; any other input, including
			// non-GUID text, passes to the base setter unchanged.
			if (value is string text && string.IsNullOrWhiteSpace(text))
			{
				value = null;
			}
			base.Value = value;
		}
	}

	public ICommand NewValueCommand
	{
		get
		{
			ICommand? newValueCommand = _newValueCommand;
			if (newValueCommand == null)
			{
				ICommand iCommand = (_newValueCommand = new RelayCommand2(delegate
					{
						base.Value = Guid.NewGuid();
					}));
				newValueCommand = iCommand;
			}
			return newValueCommand;
		}
	}

	public GuidAttributeViewModel(IFieldInfo attribute, AttributesViewModel parent)
		: base(attribute, parent)
	{
	}
}
