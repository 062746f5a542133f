/*
 * Notification with a fixed header and extra-days text from resources that offers renew and
 * remind-later commands. It takes no day count and leaves _daysLeft at 0.
 */
namespace SoldeVik.TelroDor.UI.ViewModels
{
	using System.Runtime.CompilerServices;
	using SoldeVik.TelroDor.ArcGISPro;
	public sealed class SubscriptionExpiredExtraDaysViewModel : BaseLicenseNotificationViewModel
	{
		public override string InformationHeader
		{
			get
			{
				return Resources.SubscriptionExpiredHeader;
			}
		}
		public override string InformationText
		{
			get
			{
				return Resources.SubscriptionExpiredExtraDaysInformation;
			}
		}
		public SubscriptionExpiredExtraDaysViewModel()
		{
			this.Commands = new CommandViewModel[2]
			{
				new RenewCommand(),
				new RemindLaterCommand()
			};
		}
	}
}
