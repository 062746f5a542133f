/*
 * Shared base for license notifications. Subclasses store a day count in _daysLeft, supply the
 * header and text, and fill Commands. FormatDaysLeft turns a count into a day phrase placed inside
 * a header format.
 */
namespace SoldeVik.TelroDor.UI.ViewModels
{
	using System;
	using System.Runtime.CompilerServices;
	using SoldeVik.TelroDor.ArcGISPro;
	public abstract class BaseLicenseNotificationViewModel : BaseViewModel, IDisposable
	{
		protected int _daysLeft;
		protected int _maintenanceDaysLeft;
		public CommandViewModel[] Commands { get; protected set; }
		public abstract string InformationHeader { get; }
		public abstract string InformationText { get; }
		/// <summary>
		/// Inserts a day phrase as {0} of formatString. A count of 1 uses Days1, 2 to 4 use Days24,
		/// and everything else (0, negatives, 5 and up) uses Days, each with the count as its own
		/// {0}. For example, 3 gives Days24 filled with "3".
		/// </summary>
		protected string FormatDaysLeft(string formatString, int daysLeft)
		{
			string result = string.Empty;
			if (daysLeft == 1)
			{
				result = string.Format(formatString, Properties.Resources.XtLicenseNotificationWindow_Days1);
			}
			else if (daysLeft > 1 && daysLeft < 5)
			{
				result = string.Format(formatString, string.Format(Properties.Resources.XtLicenseNotificationWindow_Days24, daysLeft.ToString()));
			}
			else
			{
				result = string.Format(formatString, string.Format(Properties.Resources.XtLicenseNotificationWindow_Days, daysLeft.ToString()));
			}
			return result;
		}
		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}
	}
}
