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
			this.Name = Resources.WebsiteCommandName;
		}
		public override ICommand CreateCommand()
		{
			return new RelayCommand(delegate(object obj)
			{
				WebHelper.OpenUrl(WebHelper.WebsiteUrl);
			});
		}
	}
}
