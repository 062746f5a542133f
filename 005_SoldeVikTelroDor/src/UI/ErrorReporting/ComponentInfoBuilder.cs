/*
 * Turns a component event's arguments into one report item titled with the source's display name.
 * Its children are the event parameters, then the non-derived tool parameter definitions, then the
 * visible customizer properties, gathered in that order. Each child comes from its own step, and a
 * failure keeps what earlier steps collected.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.ErrorReporting {
	public class ComponentInfoBuilder : IReportPartBuilder {
		private readonly ComponentEventArgs eArgs;

		public ComponentInfoBuilder(ComponentEventArgs args) {
			this.eArgs = args;
		}

		public async Task<ReportItem> Build() {
			// Without event arguments there is nothing to describe, so no item is produced at all,
			// not even the "Unknown" one.
			if (eArgs is null) {
				return null;
			}

			var temp = new List<ReportItem>();

			try {
				var parameters = eArgs.Parameters;
				if (parameters != null && parameters.Count > 0) {
					foreach (var kvp in parameters) {
						var xe = new ReportItem { Title = kvp.Key };
						// Each parameter becomes a node whose single child carries the value's
						// text in Title, not in Value.
						xe.AddRange(new[] { new ReportItem { Title = kvp.Value.ToString() } });
						temp.Add(xe);
					}
				}

				if (eArgs is ToolParametersEventArgs tArgs) {
					var @params = tArgs.GetDefinitionTable();
					// Only definitions whose ParameterType is not Derived are kept; a null table
					// leaves the list null and this block is skipped.
					var derived = @params?.Where(a => a.ParameterType != ParameterType.Derived).ToList();
					if (derived != null && derived.Count > 0) {
						foreach (var definition in derived) {
							// A definition whose values fail to convert is dropped on its own, and
							// the remaining definitions are still reported.
							try {
								var values = await definition.Value.ToReportItemsAsync();
								var component = new ReportItem { Title = definition.Name };
								component.AddRange(values);
								temp.Add(component);
							} catch {
							}
						}
					}
				}

				var source = eArgs.GetSource();
				if (source.HasCustomizer()) {
					var customizer = source.GetCustomizer(true);
					if (!customizer.IsEmpty) {
						var comp = new ReportItem { Title = "customizer" };
						var props = new Dictionary<string, string>();
						var cnt = 0;
						foreach (var prop in customizer.GetProperties()) {
							if (!prop.IsHidden) {
								// A repeated property name makes Add throw; the outer catch then
								// drops the customizer section but keeps items already gathered.
								props.Add(prop.Name, prop.GetValue()?.ToString());
								cnt++;
							}
						}
						if (cnt > 0) {
							comp.AddRange(props.Select(a => new ReportItem { Title = a.Key, Value = a.Value }));
							temp.Add(comp);
						}
					}
				}
			} catch {
			}

			// Built outside the try, so whatever was collected before a failure is still returned;
			// a null source gives the title "Unknown".
			var result = new ReportItem { Title = eArgs.GetSource()?.DisplayName ?? "Unknown" };
			result.AddRange(temp);
			return result;
		}
	}
}
