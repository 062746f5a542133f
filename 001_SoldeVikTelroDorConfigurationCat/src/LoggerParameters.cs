/*
 * Supplies fixed logger settings as read-only properties; the logs folder and registry key paths
 * are both built from CompanyName and ModuleName, and Debug is always false.
 */
using SoldeVik.TelroDor.Logging;

namespace SoldeVik.TelroDor.Configuration.Catalog {
	internal class LoggerParameters : ILoggerParameters {
		public string CompanyName => "SoldeVik";

		public string ModuleName => "TelroDor";

		public string LogsFolder => $@"{CompanyName}\{ModuleName}\Logs";

		public string LogFileName => "TelroDor_Catalog";

		public string RegistryKey => $@"Software\{CompanyName}\{ModuleName}\General\Behavior";

		public string EnabledValueName => "EnableLog";

		public bool Debug => false;
	}
}
