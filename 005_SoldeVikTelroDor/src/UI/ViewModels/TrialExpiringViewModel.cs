/*
 * Notification built from a trial day count, taken from the license or passed in, with negative
 * values raised to 0. A count of 0 gives the expired header and text, and a positive count gives
 * the formatted expiring header and text. Register and buy commands are offered in either case.
 */
namespace SoldeVik.TelroDor.UI.ViewModels
{
	using System.Runtime.CompilerServices;
	using SoldeVik.TelroDor.ArcGISPro;
	using SoldeVik.TelroDor.Internal;
	public class TrialExpiringViewModel : BaseLicenseNotificationViewModel
	{
		public override string InformationHeader
		{
			get
			{
				if (base._daysLeft <= 0)
				{
					return Resources.TrialExpiredHeader;
				}
				return this.FormatDaysLeft(Resources.TrialExpiringHeader, base._daysLeft);
			}
		}
		public override string InformationText
		{
			get
			{
				if (base._daysLeft <= 0)
				{
					return Resources.TrialExpiredInformation;
				}
				return Resources.TrialExpiringInformation;
			}
		}
		public TrialExpiringViewModel(LicenseManager license)
		{
			base._daysLeft = license.TrialDaysLeft;
			// Clamping keeps _daysLeft at 0 or above, so -3 is stored as 0 and still selects the
			// expired header and text.
			if (base._daysLeft < 0)
			{
				base._daysLeft = 0;
			}
			this.Commands = new CommandViewModel[2]
			{
				new RegisterCommand(),
				new BuyCommand()
			};
		}
		/// <summary>
		/// Applies the same clamping and commands as the license-based constructor, for callers
		/// that already hold a count.
		/// </summary>
		public TrialExpiringViewModel(int daysLeft)
		{
			base._daysLeft = daysLeft;
			if (base._daysLeft < 0)
			{
				base._daysLeft = 0;
			}
			this.Commands = new CommandViewModel[2]
			{
				new RegisterCommand(),
				new BuyCommand()
			};
		}
	}
}
