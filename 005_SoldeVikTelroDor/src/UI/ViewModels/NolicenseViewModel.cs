/*
 * Notification with a fixed header and text that offers trial, register and buy commands, in that
 * order. The class is not sealed, so a subclass may override its header and text.
 */
namespace SoldeVik.TelroDor.UI.ViewModels
{
	using System.Runtime.CompilerServices;
	using SoldeVik.TelroDor.ArcGISPro;
	public class NolicenseViewModel : BaseLicenseNotificationViewModel
	{
		public override string InformationHeader
		{
			get
			{
				return Resources.NolicenseHeader;
			}
		}
		public override string InformationText
		{
			get
			{
				return Resources.NoLicenseInformation;
			}
		}
		public NolicenseViewModel()
		{
			this.Commands = new CommandViewModel[3]
			{
				new TrialCommand(),
				new RegisterCommand(),
				new BuyCommand()
			};
		}
	}
}
