/*
 * Delegate for a yes/no prompt with a message and caption; unlike ShowMessageBox, all five
 * arguments are required, including both actions and the shared parameter.
 */
using System;

namespace SoldeVik.TelroDor.UI.Common
{
	public delegate void ShowYesNoMessageDialog(String message, String caption,
	                                            Action<object> yesAction,
	                                            Action<object> noAction,
	                                            object parameter);
}
