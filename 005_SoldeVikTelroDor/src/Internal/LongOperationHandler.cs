using System.Threading.Tasks;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.UI.ViewModels.SmartCatalog;

namespace SoldeVik.TelroDor.Internal
{
	/// <summary>
	/// Runs long catalog operations on the ArcGIS worker thread.
	/// </summary>
	internal sealed class LongOperationHandler : ILongOperationHandler
	{
		public Task RunLongOperation(Operation operation)
		{
			return QueuedTask.Run(() => operation.Action(null), CancelableProgressor.None);
		}
	}
}
