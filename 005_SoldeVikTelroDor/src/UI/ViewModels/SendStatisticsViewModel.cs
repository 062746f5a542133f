/*
 * Holds XML text given at construction and a background-mode flag for a view to bind. The XML is
 * parsed into an XmlDocument on the first read of XmlDocument and then cached. The flag raises
 * changing and changed notifications around each real change.
 */
namespace SoldeVik.TelroDor.UI.ViewModels
{
	using System.Runtime.CompilerServices;
	using System.Xml;
	using SoldeVik.TelroDor.Internal;
	public class SendStatisticsViewModel : BaseViewModel
	{
		private static class PropertyNames
		{
			public static readonly string SendStatisticsInBackgroundMode = ReflectionNameHelper.GetMemberNameWithArg<SendStatisticsViewModel, bool>((SendStatisticsViewModel m) => m.SendStatisticsInBackgroundMode);
		}
		private readonly string _xmlContents;
		private bool _sendStatisticsInBackgroundMode;
		private XmlDocument _xmlDocument;
		public bool SendStatisticsInBackgroundMode
		{
			get
			{
				return this._sendStatisticsInBackgroundMode;
			}
			set
			{
				// Assigning the current value raises no notifications.
				if (this._sendStatisticsInBackgroundMode != value)
				{
					base.OnPropertyChanging("SendStatisticsInBackgroundMode");
					this._sendStatisticsInBackgroundMode = value;
					base.OnPropertyChanged("SendStatisticsInBackgroundMode");
				}
			}
		}
		public XmlDocument XmlDocument
		{
			get
			{
				// Parsing happens here, so malformed XML throws on first access rather than in the
				// constructor. Later reads return the same instance, and any edits to it are kept.
				if (this._xmlDocument == null)
				{
					this._xmlDocument = new XmlDocument();
					this._xmlDocument.InnerXml = this._xmlContents;
				}
				return this._xmlDocument;
			}
		}
		public SendStatisticsViewModel()
		{
		}
		public SendStatisticsViewModel(string xmlContents)
		{
			this._xmlContents = xmlContents;
		}
	}
}
