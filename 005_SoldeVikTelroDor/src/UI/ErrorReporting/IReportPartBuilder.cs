/*
 * Declares one asynchronous Build call that produces a ReportItem.
 */
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ErrorReporting
{
	public interface IReportPartBuilder
	{
		Task<ReportItem> Build();
	}
}
