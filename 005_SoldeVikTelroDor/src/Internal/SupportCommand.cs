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
			this.Name = Resources.SupportCommandName;
		}
		public override ICommand CreateCommand()
		{
			return new RelayCommand(delegate(object obj)
			{
				WebHelper.OpenUrl(Resources.SupportUrl);
			});
		}
	}
}
