/*
 * Supplies a named command that, when run, passes the TelroDor_WebsiteUrl setting to
 * ProcessLauncher.Start and ignores the command parameter.
 */
namespace SoldeVik.TelroDor.Internal
{
	using System.Runtime.CompilerServices;
	using SoldeVik.TelroDor.ArcGISPro;
	using SoldeVik.TelroDor.UI.ViewModels;
	using System.Windows.Input;
	using SoldeVik.TelroDor.UI.View;
	internal sealed class WebsiteCommand : CommandViewModel
	{
		public WebsiteCommand()
		{
			this.Name = Properties.Resources.WebsiteCommandName;
		}
		public override ICommand CreateCommand()
		{
			return new RelayCommand2(delegate(object obj)
			{
				ProcessLauncher.Start(Properties.Settings.Default.TelroDor_WebsiteUrl);
			});
		}
	}
}
