/*
 * A static front end over log4net. Initialize stores the parameters, runs Configure, then fetches
 * the named logger that every Info, Debug, Warning, Error and Fatal overload writes to. Configure
 * reads a per-user registry switch. When the switch is on and nothing is configured yet, it builds
 * a rolling file appender under the user's application-data folder, with a file name ending in the
 * process id. Each write checks only the switch cached by the last Configure call, so a registry
 * change takes effect after Configure runs again. Until Initialize runs, the cached switch is
 * false and writes are dropped.
 */
namespace SoldeVik.TelroDor.Logging
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Text;

    using log4net;
    using log4net.Appender;
    using log4net.Core;
    using log4net.Layout;

    using Microsoft.Win32;

    public sealed class Logger
    {
        /// <summary>
        /// Used both as the logger name fetched in Initialize and as the appender's name.
        /// </summary>
        private const string DefaultLoggerName = "[DefaultLogger]";

        /// <summary>
        /// Each line is a timestamp to the second, the thread, the level left-aligned and padded to
        /// five characters, and the message, followed by the exception text when one is passed.
        /// </summary>
        private const string DefaultConversionPattern = "%date{yyyy-MM-dd HH:mm:ss} [%thread] %-5level - %message%newline%exception";

        /// <summary>
        /// Because StaticLogFileName is false, this is appended to the base file name. If
        /// LogFileName is App and the process id is 4120, the files are named App_4120, then an
        /// underscore, the eight-digit date, and the literal .log.
        /// </summary>
        private const string DefaultDatePattern = "_yyyyMMdd.'log'";

        /// <summary>
        /// Serializes Configure only; the write methods take no lock.
        /// </summary>
        private static readonly object _syncRoot = new object();

        /// <summary>
        /// Stays null until Initialize has run Configure.
        /// </summary>
        private static ILog _defaultLogger;

        /// <summary>
        /// Becomes true only after the appender is activated and registered; after that, Configure
        /// never builds another appender.
        /// </summary>
        private static bool _configured;

        /// <summary>
        /// The registry switch as read by the last Configure call; every write method tests this
        /// copy instead of the registry.
        /// </summary>
        private static bool _isLoggingEnabled;

        private static ILoggerParameters _parameters;

        /// <summary>
        /// The parameters must be stored before Configure, which reads them for the registry lookup
        /// and the file path. A second call replaces them, but once an appender exists, the new
        /// file settings are not applied.
        /// </summary>
        public static void Initialize(ILoggerParameters parameters)
        {
            _parameters = parameters;

            Configure();

            _defaultLogger = LogManager.GetLogger(DefaultLoggerName);
        }

        public static void Configure()
        {
            lock (_syncRoot)
            {
                // The switch is re-read on every call, before the configured check. Calling
                // Configure again can therefore turn writes off or back on without touching the
                // appender.
                _isLoggingEnabled = IsLoggingEnabled;
                if (!_isLoggingEnabled || _configured)
                {
                    return;
                }

                try
                {
                    // The header is built once here, so its version and OS details reflect the
                    // moment of configuration.
                    PatternLayout layout = new PatternLayout
                                           {
                                               Header = GetLogFileHeader(), 
                                               ConversionPattern = DefaultConversionPattern
                                           };
                    // log4net only applies the properties set above after ActivateOptions.
                    layout.ActivateOptions();

                    // The file path is ApplicationData, then LogsFolder, then LogFileName plus an
                    // underscore and the process id, so concurrent processes never share a file.
                    // MinimalLock holds the file open only for each write. MaxFileSize is 10 ×
                    // 1024 × 1024 bytes. Composite style rolls on both date and size and keeps up
                    // to 10 size backups. Unicode encoding writes UTF-16.
                    RollingFileAppender appender = new RollingFileAppender
                                                   {
                                                       AppendToFile = true, 
                                                       DatePattern = DefaultDatePattern, 
                                                       File = Path.Combine(
                                                           Environment.GetFolderPath(
                                                               Environment.SpecialFolder.ApplicationData), 
                                                           _parameters.LogsFolder, 
                                                           _parameters.LogFileName) + "_" + Process.GetCurrentProcess().Id, 
                                                       LockingModel = new FileAppender.MinimalLock(), 
                                                       MaxFileSize = 10485760, 
                                                       MaxSizeRollBackups = 10, 
                                                       Name = DefaultLoggerName, 
                                                       RollingStyle = RollingFileAppender.RollingMode.Composite, 
                                                       StaticLogFileName = false, 
                                                       Layout = layout, 
                                                       Encoding = Encoding.Unicode
                                                   };

                    appender.ActivateOptions();

                    // This attaches the appender to the root logger, which the named logger from
                    // Initialize inherits.
                    log4net.Config.BasicConfigurator.Configure(appender);

                    _configured = true;
                }
                catch (Exception)
                {
                    // Any failure leaves _configured false, so the next Configure call retries.
                    // _isLoggingEnabled stays true, so writes still reach the logger.
                    return;
                }
            }
        }

        /// <summary>
        /// Reads the value under the current user's hive. A missing key returns false, and a
        /// missing value is read as 0. A string value goes through Convert.ToInt32, so "1" is true,
        /// while a non-numeric string throws and is caught as false. Any exception, including unset
        /// parameters, yields false.
        /// </summary>
        public static bool IsLoggingEnabled
        {
            get
            {
                try
                {
                    using (RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(_parameters.RegistryKey))
                    {
                        if (registryKey != null)
                        {
                            return Convert.ToInt32(registryKey.GetValue(_parameters.EnabledValueName, 0)) != 0;
                        }
                    }
                }
                catch (Exception)
                {
                    // ignored
                }

                return false;
            }

            set
            {
                try
                {
                    // CreateSubKey creates the key when it is absent. The value is written as a
                    // DWORD of 1 or 0, and failures are swallowed. The cached _isLoggingEnabled is
                    // not touched, so Configure must run before writes follow the new setting.
                    using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(_parameters.RegistryKey))
                    {
                        if (registryKey != null)
                        {
                            registryKey.SetValue(_parameters.EnabledValueName, value ? 1 : 0, RegistryValueKind.DWord);
                        }
                    }
                }
                catch (Exception)
                {
                    // ignored
                }
            }
        }

        public static void Info(Exception ex)
        {
            if (!_isLoggingEnabled)
            {
                return;
            }

            // Overloads given only an exception log an empty message with the exception attached.
            _defaultLogger.Info(string.Empty, ex);
        }

        public static void Info(Exception ex, string title)
        {
            if (!_isLoggingEnabled)
            {
                return;
            }

            _defaultLogger.Info(title, ex);
        }

        public static void Info(string format, params object[] args)
        {
            if (!_isLoggingEnabled)
            {
                return;
            }

            // The format string must match args. Braces meant as literal text need doubling, or
            // string.Format throws to the caller.
            _defaultLogger.Info(string.Format(format, args));
        }

        public static void Info(Exception ex, string format, params object[] args)
        {
            if (!_isLoggingEnabled)
            {
                return;
            }

            _defaultLogger.Info(string.Format(format, args), ex);
        }

        /// <summary>
        /// The public Debug overloads only shape the message and forward to the two private
        /// overloads, which hold the enable checks. Formatting therefore happens even when the
        /// message is then dropped.
        /// </summary>
        public static void Debug(Exception ex)
        {
            Debug(string.Empty, ex);
        }

        public static void Debug(Exception ex, string title)
        {
            // The arguments are swapped because the private Debug(string, Exception) is an exact
            // match and wins over the params format overload.
            Debug(title, ex);
        }

        public static void Debug(string format, params object[] args)
        {
            Debug(string.Format(format, args));
        }

        public static void Debug(Exception ex, string format, params object[] args)
        {
            Debug(string.Format(format, args), ex);
        }

        private static void Debug(string message)
        {
            // Debug output needs both the cached registry switch and the Debug parameter, and the
            // parameter is read again on every call.
            if (!_isLoggingEnabled || !_parameters.Debug)
            {
                return;
            }

            _defaultLogger.Debug(message);
        }

        private static void Debug(string message, Exception ex)
        {
            if (!_isLoggingEnabled || !_parameters.Debug)
            {
                return;
            }

            _defaultLogger.Debug(message, ex);
        }

        public static void Warning(Exception ex)
        {
            if (!_isLoggingEnabled)
            {
                return;
            }

            // Warning maps onto log4net's Warn level.
            _defaultLogger.Warn(string.Empty, ex);
        }

        public static void Warning(Exception ex, string title)
        {
            if (!_isLoggingEnabled)
            {
                return;
            }

            _defaultLogger.Warn(title, ex);
        }

        public static void Warning(string format, params object[] args)
        {
            if (!_isLoggingEnabled)
            {
                return;
            }

            _defaultLogger.Warn(string.Format(format, args));
        }

        public static void Warning(Exception ex, string format, params object[] args)
        {
            if (!_isLoggingEnabled)
            {
                return;
            }

            _defaultLogger.Warn(string.Format(format, args), ex);
        }

        public static void Error(Exception ex)
        {
            if (!_isLoggingEnabled)
            {
                return;
            }

            _defaultLogger.Error(string.Empty, ex);
        }

        public static void Error(Exception ex, string title)
        {
            if (!_isLoggingEnabled)
            {
                return;
            }

            _defaultLogger.Error(title, ex);
        }

        public static void Error(string format, params object[] args)
        {
            if (!_isLoggingEnabled)
            {
                return;
            }

            _defaultLogger.Error(string.Format(format, args));
        }

        public static void Error(Exception ex, string format, params object[] args)
        {
            if (!_isLoggingEnabled)
            {
                return;
            }

            _defaultLogger.Error(string.Format(format, args), ex);
        }

        public static void Fatal(Exception ex)
        {
            if (!_isLoggingEnabled)
            {
                return;
            }

            _defaultLogger.Fatal(string.Empty, ex);
        }

        public static void Fatal(Exception ex, string title)
        {
            if (!_isLoggingEnabled)
            {
                return;
            }

            _defaultLogger.Fatal(title, ex);
        }

        public static void Fatal(string format, params object[] args)
        {
            if (!_isLoggingEnabled)
            {
                return;
            }

            _defaultLogger.Fatal(string.Format(format, args));
        }

        public static void Fatal(Exception ex, string format, params object[] args)
        {
            if (!_isLoggingEnabled)
            {
                return;
            }

            _defaultLogger.Fatal(string.Format(format, args), ex);
        }

        private static string GetLogFileHeader()
        {
            StringBuilder sb = new StringBuilder();

            // The header is framed by two lines of 80 asterisks. The product and assembly versions
            // come from the assembly containing Logger, not from the host application.
            sb.Append('*', 80).AppendLine();
            sb.AppendFormat(
                "{0} {1} (assembly version: {2})", 
                _parameters.ModuleName, 
                FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).ProductVersion, 
                Assembly.GetExecutingAssembly().GetName().Version).AppendLine();
            sb.AppendFormat("Operating System: {0}", GetOSInfoString()).AppendLine();
            // IntPtr.Size is 4 in a 32-bit process and 8 in a 64-bit one, so this prints 32 or 64.
            sb.AppendFormat(
                "Process name: {0} ({1}-bit)", 
                Process.GetCurrentProcess().ProcessName, 
                IntPtr.Size * 8).AppendLine();
            sb.Append('*', 80).AppendLine();

            return sb.ToString();
        }

        public static string GetLogFolder(bool useShortVariant = false)
        {
            // The short variant returns the unexpanded %AppData% form for display. The other
            // variant resolves to the same folder that Configure uses for the log file.
            return Path.Combine(
                    useShortVariant ? "%AppData%" : Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), 
                    _parameters.LogsFolder)
                .ToString();
        }

        // Retrieve OS information
        private static string GetOSInfoString()
        {
            // Given caption C, service pack 3.1, version V and architecture A, the result is "C
            // Service Pack 3.1 [V] (A)". A minor version of 0 is omitted, and a major version of 0
            // drops the service-pack part entirely.
            string result = OSInfo.Instance?.Caption;

            if (!string.IsNullOrEmpty(result))
            {
                if (OSInfo.Instance.ServicePackMajorVersion > 0)
                {
                    result += " Service Pack " + OSInfo.Instance.ServicePackMajorVersion;
                    if (OSInfo.Instance.ServicePackMinorVersion > 0)
                    {
                        result += "." + OSInfo.Instance.ServicePackMinorVersion;
                    }
                }

                result += " [" + OSInfo.Instance.Version + "]";

                string arch = OSInfo.Instance.OSArchitecture;
                if (!string.IsNullOrEmpty(arch))
                {
                    result += " (" + arch + ")";
                }
                else
                {
                    // When WMI reports no architecture, the bitness falls back to what the runtime
                    // reports.
                    result += " " + (Environment.Is64BitOperatingSystem ? "64-bit" : "32-bit");
                }

                return result;
            }

            // Reached when the WMI query failed or returned an empty caption. If
            // Environment.OSVersion also fails, null is returned, and AppendFormat prints that as
            // empty.
            try
            {
                OperatingSystem osInfo = Environment.OSVersion;
                if (osInfo != null)
                {
                    return osInfo.VersionString;
                }
            }
            catch
            {
            }

            return null;
        }

        private static void AppendAssemblyInfo(StringBuilder sb, Assembly assembly)
        {
            sb.Append("[FullName = '");
            sb.Append(assembly.FullName);
            sb.Append("', Location='");
            sb.Append(assembly.Location);
            sb.Append("']");
        }
    }
}
