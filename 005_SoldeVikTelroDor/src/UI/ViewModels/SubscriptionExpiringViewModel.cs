/*
 * Notification driven by a day count taken from the license's maintenance days or passed in. A
 * count above zero gives the formatted expiring header, the expiring text, and renew plus
 * remind-later commands. A count of zero or less gives the expired header and text and replaces
 * renew with register. Both constructors make the same choice.
 */
namespace SoldeVik.TelroDor.UI.ViewModels
{
	using System.Runtime.CompilerServices;
	using SoldeVik.TelroDor.ArcGISPro;
	using SoldeVik.TelroDor.Internal;
	public sealed class SubscriptionExpiringViewModel : BaseLicenseNotificationViewModel
	{
		public override string InformationHeader
		{
			get
			{
				if (base._daysLeft <= 0)
				{
					return Resources.SubscriptionExpiredHeader;
				}
				return this.FormatDaysLeft(Resources.SubscriptionExpiringHeader, base._daysLeft);
			}
		}
		public override string InformationText
		{
			get
			{
				if (base._daysLeft <= 0)
				{
					return Resources.SubscriptionExpiredInformation;
				}
				return Resources.SubscriptionExpiringInformation;
			}
		}
		public SubscriptionExpiringViewModel(LicenseManager license)
		{
			base._daysLeft = license.MaintenanceDaysLeft;
			// Commands are fixed from the count at construction. For example, 0 gives register and
			// remind-later, while 3 gives renew and remind-later with a header built from the
			// Days24 phrase.
			if (base._daysLeft > 0)
			{
				this.Commands = new CommandViewModel[2]
				{
					new RenewCommand(),
					new RemindLaterCommand()
				};
			}
			else
			{
				this.Commands = new CommandViewModel[2]
				{
					new RegisterCommand(),
					new RemindLaterCommand()
				};
			}
		}
		/// <summary>
		/// The count is taken as given with no clamping; any value of 0 or below counts as expired.
		/// </summary>
		public SubscriptionExpiringViewModel(int daysLeft)
		{
			base._daysLeft = daysLeft;
			if (base._daysLeft > 0)
			{
				this.Commands = new CommandViewModel[2]
				{
					new RenewCommand(),
					new RemindLaterCommand()
				};
			}
			else
			{
				this.Commands = new CommandViewModel[2]
				{
					new RegisterCommand(),
					new RemindLaterCommand()
				};
			}
		}
	}
}
