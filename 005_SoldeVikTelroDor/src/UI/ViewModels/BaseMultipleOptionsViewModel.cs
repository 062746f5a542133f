namespace SoldeVik.TelroDor.UI.ViewModels
{
	using System;
	/// <summary>
	/// Base for option dialogs whose subclasses supply the header, the text and the Commands array.
	/// HelpId is null unless a subclass overrides it.
	/// </summary>
	public abstract class BaseMultipleOptionsViewModel : BaseViewModel, IDisposable
	{
		public CommandViewModel[] Commands { get; protected set; }
		public abstract string InformationHeader { get; }
		public abstract string InformationText { get; }
		public virtual int? HelpId
		{
			get
			{
				return null;
			}
		}
		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}
	}
}
