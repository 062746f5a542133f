/*
 * Supplies fixed logging settings through ILoggerParameters. LogsFolder and RegistryKey are both
 * built from CompanyName and ModuleName, so changing those changes both. Debug output is off.
 */
using System.IO;
using SoldeVik.TelroDor.Logging;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class LoggingParameters : ILoggerParameters
    {
        public string CompanyName => "";
        public string ModuleName => "";

        public string LogsFolder => Path.Combine(CompanyName, "", ModuleName, "");
        public string LogFileName => "";
        public string RegistryKey => $@"SOFTWARE\\\\{CompanyName}{ModuleName}";

        public string EnabledValueName => "";
        public bool Debug => false;
    }
} //end of root namespace
