/*
 * Pairs a display name with an ICommand that each subclass builds in CreateCommand.
 */
namespace SoldeVik.TelroDor.UI.ViewModels
{
	using System.Runtime.CompilerServices;
	using System.Windows.Input;
	public abstract class CommandViewModel
	{
		private string _name;
		private ICommand _command;
		public string Name
		{
			get
			{
				return this._name;
			}
			set
			{
				this._name = value;
			}
		}
		/// <summary>
		/// Built on first read and cached, so each later read returns the same instance.
		/// </summary>
		public ICommand Command => this._command ?? (this._command = this.CreateCommand());
		public abstract ICommand CreateCommand();
	}
}
