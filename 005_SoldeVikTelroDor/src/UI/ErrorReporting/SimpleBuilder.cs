/*
 * Produces a single report item from a title and message fixed at construction.
 */
using System.Threading.Tasks;
using SoldeVik.Common;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ErrorReporting {
	public class SimpleBuilder : IReportPartBuilder {
		private readonly string title;
		private readonly string message;

		public SimpleBuilder(string title, string message) {
			this.title = title;
			this.message = message;
		}

		public Task<ReportItem> Build() {
			// A null or empty message yields a null item whatever the title, while a null title
			// with a message still builds an item.
			if (message.IsNullOrEmpty()) {
				return Task.FromResult<ReportItem>(null);
			}
			ReportItem part = new ReportItem();
			part.Title = title;
			part.Value = message;
			return Task.FromResult(part);
		}
	}
}
