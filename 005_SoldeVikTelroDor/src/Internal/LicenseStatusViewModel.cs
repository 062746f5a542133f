/*
 * Builds a notification from the trial days left, read once when it is constructed. A count of
 * zero or less selects the trial-expired header, and a higher count is formatted into a header
 * string. The text is fixed, and a single command is offered.
 */
namespace SoldeVik.TelroDor.Internal
{
	using System.Runtime.CompilerServices;
	using SoldeVik.TelroDor.ArcGISPro;
	using SoldeVik.TelroDor.UI.ViewModels;
	internal sealed class LicenseStatusViewModel : BaseLicenseNotificationViewModel
	{
		public override string InformationHeader
		{
			get
			{
				if (base._daysLeft <= 0)
				{
					return Resources.TrialExpiredHeader;
				}
				return this.FormatDaysLeft(Resources.MaintenanceExpiringHeader, base._daysLeft);
			}
		}
		public override string InformationText
		{
			get
			{
				return Resources.LicenseExpiredInformation;
			}
		}
		public LicenseStatusViewModel(LicenseManager license)
		{
			// The count is copied as an int, so later changes on the license object do not alter
			// this header.
			base._daysLeft = license.TrialDaysLeft;
			this.Commands = new CommandViewModel[1]
			{
				new GoToMyXToolsCommand()
			};
		}
	}
}
