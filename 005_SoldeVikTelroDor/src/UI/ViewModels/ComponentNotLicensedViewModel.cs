/*
 * Notification with a fixed header and text from resources. Its Commands array holds the register
 * command first and the buy command second, and it takes no day count.
 */
namespace SoldeVik.TelroDor.UI.ViewModels
{
	using System.Runtime.CompilerServices;
	using SoldeVik.TelroDor.ArcGISPro;
	public sealed class ComponentNotLicensedViewModel : BaseLicenseNotificationViewModel
	{
		public override string InformationHeader
		{
			get
			{
				return Resources.ComponentNotLicensedHeader;
			}
		}
		public override string InformationText
		{
			get
			{
				return Resources.ComponentNotLicensedInformation;
			}
		}
		public ComponentNotLicensedViewModel()
		{
			this.Commands = new CommandViewModel[2]
			{
				new RegisterCommand(),
				new BuyCommand()
			};
		}
	}
}
