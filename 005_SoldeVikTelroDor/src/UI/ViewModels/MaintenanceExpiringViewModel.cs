/*
 * Notification driven by a day count, read from the license's maintenance days or passed in
 * directly. Counts of zero or less select the expired header and text, and positive counts select
 * the formatted expiring header. Both constructors offer the renew and remind-later commands.
 */
namespace SoldeVik.TelroDor.UI.ViewModels
{
	using System.Runtime.CompilerServices;
	using SoldeVik.TelroDor.ArcGISPro;
	using SoldeVik.TelroDor.Internal;
	public sealed class MaintenanceExpiringViewModel : BaseLicenseNotificationViewModel
	{
		public override string InformationHeader
		{
			get
			{
				if (base._daysLeft <= 0)
				{
					return Resources.MaintenanceExpiredHeader;
				}
				return this.FormatDaysLeft(Resources.MaintenanceExpiringHeader, base._daysLeft);
			}
		}
		public override string InformationText
		{
			get
			{
				if (base._daysLeft <= 0)
				{
					return Resources.MaintenanceExpiredInformation;
				}
				return Resources.LicenseExpiredInformation;
			}
		}
		public MaintenanceExpiringViewModel(LicenseManager license)
		{
			base._daysLeft = license.MaintenanceDaysLeft;
			this.Commands = new CommandViewModel[2]
			{
				new RenewCommand(),
				new RemindLaterCommand()
			};
		}
		/// <summary>
		/// Stores the count unclamped, so -2 and 0 both lead to the expired header and text.
		/// </summary>
		public MaintenanceExpiringViewModel(int daysLeft)
		{
			base._daysLeft = daysLeft;
			this.Commands = new CommandViewModel[2]
			{
				new RenewCommand(),
				new RemindLaterCommand()
			};
		}
	}
}
