/*
 * Logger settings: names, log folder and file, a registry key and the value name that enables
 * logging, and a debug switch.
 */
namespace SoldeVik.TelroDor.Logging
{
	public interface ILoggerParameters
	{
		string CompanyName { get; }
		string ModuleName { get; }
		string LogsFolder { get; }
		string LogFileName { get; }
		string RegistryKey { get; }
		string EnabledValueName { get; }
		bool Debug { get; }
	}
}
