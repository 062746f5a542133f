namespace SoldeVik.TelroDor.Internal
{
	using System.Runtime.CompilerServices;
	using SoldeVik.TelroDor.ArcGISPro;
	using SoldeVik.TelroDor.UI.ViewModels;
	using System.Windows.Input;
	internal sealed class HelpCommand : CommandViewModel
	{
		public HelpCommand()
		{
			this.Name = Resources.HelpCommandName;
		}
		public override ICommand CreateCommand()
		{
			return new RelayCommand(delegate(object obj)
			{
				WebHelper.OpenUrl(Resources.HelpUrl);
			});
		}
	}
}
