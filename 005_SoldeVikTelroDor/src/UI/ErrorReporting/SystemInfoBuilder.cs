/*
 * Builds the environment-variables section as name/value children, or returns a completed task
 * holding null when the variables are null or empty.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.ArcGISPro;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ErrorReporting;

public class SystemInfoBuilder : IReportPartBuilder
{
	public Task<ReportItem> Build()
	{
		IDictionary<string, string> environment = SystemInfo.EnvironmentVariables;

		if (environment is null || environment.Any() is false)
		{
			return Task.FromResult<ReportItem>(null);
		}

		var env = new ReportItem()
		{
			name = "Environment Variables",
			element = environment.Select(k => new ReportItem()
			{
				name = k.Key,
				data = k.Value
			})
		};

		return Task.FromResult(env);
	}
}
