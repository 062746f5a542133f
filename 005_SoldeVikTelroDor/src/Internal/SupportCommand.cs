/*
 * Supplies a named command that, when run, passes the TelroDor_SupportUrl setting to
 * ProcessLauncher.Start and ignores the command parameter.
 */
namespace SoldeVik.TelroDor.Internal
{
	using System.Runtime.CompilerServices;
	using SoldeVik.TelroDor.ArcGISPro;
	using SoldeVik.TelroDor.UI.ViewModels;
	using System.Windows.Input;
	internal sealed class SupportCommand : CommandViewModel
	{
		public SupportCommand()
		{
			this.Name = Properties.Resources.SupportCommandName;
		}
		public override ICommand CreateCommand()
		{
			return new RelayCommand2(delegate(object obj)
			{
				ProcessLauncher.Start(Properties.Settings.Default.TelroDor_SupportUrl);
			});
		}
	}
}
