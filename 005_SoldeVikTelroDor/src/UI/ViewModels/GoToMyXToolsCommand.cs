/*
 * Named command that opens WebHelper.WebsiteUrl through WebHelper.OpenUrl when run, ignoring its
 * parameter. The base class builds the ICommand once.
 */
namespace SoldeVik.TelroDor.UI.ViewModels
{
	using System.Runtime.CompilerServices;
	using SoldeVik.TelroDor.ArcGISPro;
	using SoldeVik.TelroDor.UI.View;
	using System.Windows.Input;
	internal sealed class GoToMyXToolsCommand : CommandViewModel
	{
		public GoToMyXToolsCommand()
		{
			this.Name = Resources.GoToMyXToolsCommandName;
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
