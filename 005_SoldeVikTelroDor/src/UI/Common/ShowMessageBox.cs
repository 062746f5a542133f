/*
 * Delegate that shows a message with a caption; postSyncAction and parameter default to null when
 * omitted.
 */
using System;

namespace SoldeVik.TelroDor.UI.Common
{
	public delegate void ShowMessageBox(String message, String caption,
	                                Action<object> postSyncAction = null,
	                                object parameter = null);
}
