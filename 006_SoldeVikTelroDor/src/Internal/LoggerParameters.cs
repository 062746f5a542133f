/*
 * Supplies fixed logging settings: a relative logs folder combining the company name, XTools, the
 * module name and .logs, a log file name, a per-module registry key with its Enabled value, and
 * debug off.
 */
using System.IO;
using SoldeVik.TelroDor.Logging;

namespace SoldeVik.TelroDor.Internal;

internal sealed class LoggerParameters : ILoggerParameters
{
    public string CompanyName => "EVRILIO.com";
    public string ModuleName => "TelroDor";
    public string LogsFolder => Path.Combine(CompanyName, "XTools", ModuleName, ".logs");
    public string LogFileName => "XTools.log";
    public string RegistryKey => $"SOFTWARE\\Quarania\\{CompanyName}_{ModuleName}";
    public string EnabledValueName => "Enabled";
    public bool Debug => false;
}
