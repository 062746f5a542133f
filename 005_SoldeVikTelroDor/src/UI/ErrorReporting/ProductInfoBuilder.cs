/*
 * Wraps the key/value pairs returned by XT.ReadMetaInfo into an "info" report item with one child
 * per pair.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ErrorReporting {
	public class ProductInfoBuilder : IReportPartBuilder {
		public Task<ReportItem> Build() {
			IDictionary<string, string> temp = XT.ReadMetaInfo();
			// A null or empty dictionary yields a null item rather than an empty section.
			if (temp is null || !temp.Any()) {
				return Task.FromResult<ReportItem>(null);
			}

			ReportItem xe = new ReportItem { Title = "info" };
			xe.AddRange(temp.Select(a => new ReportItem { Title = a.Key, Value = a.Value }));
			return Task.FromResult(xe);
		}
	}
}
