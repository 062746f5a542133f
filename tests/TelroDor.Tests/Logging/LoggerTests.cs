using System;
using System.IO;
using SoldeVik.TelroDor.Logging;
using Xunit;

namespace TelroDor.Tests.Logging
{
    [Collection("Logger")]
    public class LoggerTests
    {
        private sealed class Parameters : ILoggerParameters
        {
            public string CompanyName => "SoldeVik";
            public string ModuleName => "TelroDor tests";
            public string LogsFolder { get; } = Path.Combine("SoldeVikTests", Guid.NewGuid().ToString("N"));
            public string LogFileName => "test";
            public string RegistryKey => @"Software\SoldeVik\TelroDor.Tests";
            public string EnabledValueName => "EnableLog";
            public bool Debug => true;
        }

        [Fact]
        public void Logs_to_the_folder_named_by_the_parameters_only_while_the_registry_switch_is_on()
        {
            var parameters = new Parameters();
            Logger.Initialize(parameters);
            Logger.IsLoggingEnabled = true;
            Logger.Initialize(parameters);

            string folder = Logger.GetLogFolder();
            Assert.Equal(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), parameters.LogsFolder), folder);
            Assert.Equal(Path.Combine("%AppData%", parameters.LogsFolder), Logger.GetLogFolder(true));

            Logger.Info("written {0}", 42);
            Logger.Error(new InvalidOperationException("boom"), "failed {0}", "op");

            if (OperatingSystem.IsWindows())
            {
                string text = string.Concat(Array.ConvertAll(Directory.GetFiles(folder), File.ReadAllText));
                Assert.Contains("TelroDor tests", text);
                Assert.Contains("written 42", text);
                Assert.Contains("boom", text);
                Logger.IsLoggingEnabled = false;
            }
            else
            {
                // The on/off switch is an HKCU registry value, which this platform lacks: logging stays off.
                Assert.False(Logger.IsLoggingEnabled);
                Assert.False(Directory.Exists(folder));
            }
        }
    }
}
