/*
 * Presents a binary attribute whose value is shown but not typed in. The type label gains the
 * stream's byte length, and assignments through Value are ignored. The clear command resets the
 * value to null through the base setter.
 */
using System;
using System.Windows.Input;
using SoldeVik.TelroDor.Internal;
namespace SoldeVik.TelroDor.UI.ViewModels.IdentifyPro;

public class BlobAttributeViewModel : AttributeViewModel
{
	private ICommand? _loadCommand;

	private ICommand? _clearCommand;

	public override string TypeName
	{
		get
		{
			// A non-stream value or an empty stream gives 0 and the plain base label; a 1024-byte
			// stream gives the base label followed by ": 1024".
			int count = base.Model.Value is System.IO.Stream stream ? (int)stream.Length : 0;
			if (count <= 0)
			{
				return base.TypeName;
			}
			return string.Format("{0}: {1}", base.TypeName, count);
		}
	}

	public override object Value
	{
		get
		{
			return base.Value;
		}
		// Every assignment is dropped, so bindings cannot replace the value.
		set
		{
		}
	}

	public ICommand LoadCommand
	{
		get
		{
			ICommand? loadCommand = _loadCommand;
			if (loadCommand == null)
			{
				ICommand iCommand = (_loadCommand = new RelayCommand2(_ =>
					{
					}));
				loadCommand = iCommand;
			}
			return loadCommand;
		}
	}

	public ICommand ClearCommand
	{
		get
		{
			ICommand? clearCommand = _clearCommand;
			if (clearCommand == null)
			{
				ICommand iCommand = (_clearCommand = new RelayCommand2(delegate
					{
						// Writes through base.Value because this class's own setter discards every
						// assignment.
						base.Value = null;
					}));
				clearCommand = iCommand;
			}
			return clearCommand;
		}
	}

	public BlobAttributeViewModel(IFieldInfo attribute, AttributesViewModel parent)
		: base(attribute, parent)
	{
	}
}
