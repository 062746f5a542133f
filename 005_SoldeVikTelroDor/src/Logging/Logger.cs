/*
 * Wraps log4net in a static API that writes to a rolling UTF-8 file under the user's roaming
 * application data folder, switched on or off by a per-user registry value. Initialize stores the
 * parameters, calls Configure, then fetches the named logger. Configure reads the registry flag
 * into a cached field and, the first time the flag is on, builds the layout and appender and
 * registers them with log4net. Every logging method checks only the cached flag, and debug output
 * also requires the parameters' debug mode. Until Initialize runs the parameters are null, so the
 * flag reads as false, logging calls do nothing and GetLogFolder throws.
 */
using System;
using System.Text;
using log4net;
using log4net.Layout;
using log4net.Appender;
using log4net.Core;
using System.Windows;
using SoldeVik.TelroDor.Logging;
using ArcGIS.Desktop.Catalog;
using Microsoft.Win32;
using System.IO;
using System.Reflection;
using System.Diagnostics;

/// <summary>
/// XTools.TelroDor.Logging is a customized wrapper to log4net for the XTools.TelroDor project.
/// 
/// The XTools.TelroDor.Logging.Logger class implements a simple static wrapper log4net logging. It is 
/// used as follows:
///     Logger.Configure() - to set up or configure the log4net logger with the default parameters (optional).
///     Logger.Debug(...), Logger.Info(...), Logger.Warning(...), Logger.Error(...), Logger.Fatal(...) - 
///      as appropriate within the application code.  
/// </summary>
/// 
namespace SoldeVik.TelroDor.Logging
{
    public sealed class Logger
    {
        private const string DEFAULT_LOGGER_NAME = "[DefaultLogger]";
        /// <summary>
        /// Produces lines with a date to the second, the thread, the level left-justified in five
        /// characters so columns line up, the message, and any exception text after it.
        /// </summary>
        private const string LOG_PATTERN = "%date{yyyy-MM-dd HH:mm:ss} [%thread] %-5level - %message%newline%exception";
        /// <summary>
        /// Appended to the base file name; the quotes make log4net emit 'log' literally instead of
        /// reading it as date letters, so a base of app_4321 becomes app_4321_ followed by the
        /// eight date digits and .log.
        /// </summary>
        private const string LOG_DATE_PATTERN = "_yyyyMMdd.'log'";

        /// <summary>
        /// Guards the check-then-set of _configured so two threads calling Configure cannot both
        /// build and register an appender.
        /// </summary>
        private static readonly object _lock = new object();
        static private log4net.ILog _log;
        static bool _configured = false;
        /// <summary>
        /// Cached copy of the registry flag that every logging call tests; it changes only when
        /// Configure runs.
        /// </summary>
        static bool _isLoggingEnabled = false;

        static ILoggerParameters _parameters;

        public static void Initialize(ILoggerParameters parameters)
        {
            _parameters = parameters;

            Configure();
            _log = log4net.LogManager.GetLogger("[DefaultLogger]");
        }

        public static void Configure()
        {
            lock (_lock)
            {
                // The registry is read again on every call, so calling Configure after the flag
                // changes updates the cached value; once configured, later calls skip the appender
                // setup.
                _isLoggingEnabled = IsLoggingEnabled;
                if (_isLoggingEnabled && !_configured)
                {
                    try
                    {
                        PatternLayout patternLayout = new PatternLayout();
                        // log4net writes the header at the start of each new log file, so each
                        // file opens with the banner.
                        patternLayout.Header = GetBanner();
                        patternLayout.ConversionPattern = LOG_PATTERN;
                        patternLayout.ActivateOptions();

                        RollingFileAppender roller = new RollingFileAppender();
                        roller.AppendToFile = true;
                        roller.File = "_log";
                        // Replaces the value set on the line above. Adding the process id gives
                        // each running process its own file, e.g. folder Logs, file app, process
                        // 4321 gives %AppData%\Logs\app_4321.
                        roller.File = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), _parameters.LogFolderName, _parameters.LogFileName) + "_" + Process.GetCurrentProcess().Id.ToString();
                        // MinimalLock opens and closes the file around each write instead of
                        // holding it open for the whole run.
                        roller.LockingModel = new FileAppender.MinimalLock();

                        roller.DatePattern = LOG_DATE_PATTERN;
                        roller.Layout = patternLayout;
                        roller.MaxSizeRollBackups = 10;
                        roller.MaxFileSize = 10 * 1024 * 1024;
                        // Composite rolls the file both when the date changes and when it reaches
                        // 10 × 1024 × 1024 = 10,485,760 bytes, keeping at most 10 numbered
                        // backups.
                        roller.RollingStyle = RollingFileAppender.RollingMode.Composite;
                        // With a non-static name the active file carries the date pattern in its
                        // name rather than a fixed name that is renamed on rollover.
                        roller.StaticLogFileName = false;
                        roller.Encoding = Encoding.UTF8;
                        roller.ActivateOptions();
                        // BasicConfigurator attaches the appender to the root logger, so the named
                        // logger fetched in Initialize inherits it.
                        log4net.Config.BasicConfigurator.Configure(roller);

                        // Set only after every step succeeds; if any step throws, the exception is
                        // swallowed and the next Configure call tries again.
                        _configured = true;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        // for now set/save the logging state in the registry (cannot believe that .NET core does not provide a standard way to do this)?!
        public static bool IsLoggingEnabled
        {
            get
            {
                try
                {
                    // OpenSubKey opens the key read-only and gives null when it is missing, which
                    // falls through to false.
                    using (RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(_parameters.RegistryKeyPath))
                    {
                        if (registryKey != null)
                        {
                            // A missing value defaults to 0; any nonzero number means enabled, and
                            // a value Convert cannot turn into an integer throws into the catch
                            // and reads as false.
                            int res = Convert.ToInt32(registryKey.GetValue(_parameters.RegistryValueKey, 0));
                            return res != 0;
                        }
                    }
                }
                catch (Exception)
                {
                }

                return false;
            }
            set
            {
                try
                {
                    // CreateSubKey opens the key for writing, creating it if absent. The value is
                    // stored as DWORD 1 or 0, but the cached flag keeps its old value until
                    // Configure runs again.
                    using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(_parameters.RegistryKeyPath))
                    {
                        if (registryKey != null)
                            registryKey.SetValue(_parameters.RegistryValueKey, value ? 1 : 0, RegistryValueKind.DWord);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        #region Informational errors
        public static void Info(Exception ex)
        {
            if (_isLoggingEnabled)
                _log.Info(string.Empty, ex);
        }

        public static void Info(Exception ex, string title)
        {
            if (_isLoggingEnabled)
                _log.Info(title, ex);
        }

        public static void Info(string format, params object[] args)
        {
            // The format is applied only when logging is on, so a bad format string throws only
            // then.
            if (_isLoggingEnabled)
                _log.Info(string.Format(format, args));
        }

        public static void Info(Exception ex, string format, params object[] args)
        {
            if (_isLoggingEnabled)
                _log.Info(string.Format(format, args), ex);
        }
        #endregion

        #region Debugging messages
        public static void Debug(Exception ex)
        {
            LowLevelDebug(string.Empty, ex);
        }

        public static void Debug(Exception ex, string title)
        {
            LowLevelDebug(title, ex);
        }

        public static void Debug(string format, params object[] args)
        {
            // The message is formatted before LowLevelDebug checks the flags, so formatting runs,
            // and can throw, even when debug output is off.
            LowLevelDebug(string.Format(format, args));
        }

        public static void Debug(Exception ex, string format, params object[] args)
        {
            LowLevelDebug(string.Format(format, args), ex);
        }

        private static void LowLevelDebug(string msg)
        {
            // Debug output needs both the cached registry flag and the parameters' debug mode;
            // either one false drops the message.
            if (!_isLoggingEnabled || !_parameters.IsInDebugMode)
                return;

            _log.Debug(msg);
        }

        private static void LowLevelDebug(string title, Exception ex)
        {
            if (!_isLoggingEnabled || !_parameters.IsInDebugMode)
                return;

            _log.Debug(title, ex);
        }
        #endregion

        #region Warning messages
        public static void Warning(Exception ex)
        {
            if (_isLoggingEnabled)
                _log.Warn(string.Empty, ex);
        }

        public static void Warning(Exception ex, string title)
        {
            if (_isLoggingEnabled)
                _log.Warn(title, ex);
        }

        public static void Warning(string format, params object[] args)
        {
            if (_isLoggingEnabled)
                _log.Warn(string.Format(format, args));
        }

        public static void Warning(Exception ex, string format, params object[] args)
        {
            if (_isLoggingEnabled)
                _log.Warn(string.Format(format, args), ex);
        }
        #endregion

        #region Error messages
        public static void Error(Exception ex)
        {
            if (_isLoggingEnabled)
                _log.Error(string.Empty, ex);
        }

        public static void Error(Exception ex, string title)
        {
            if (_isLoggingEnabled)
                _log.Error(title, ex);
        }

        public static void Error(string format, params object[] args)
        {
            if (_isLoggingEnabled)
                _log.Error(string.Format(format, args));
        }

        public static void Error(Exception ex, string format, params object[] args)
        {
            if (_isLoggingEnabled)
                _log.Error(string.Format(format, args), ex);
        }
        #endregion

        #region Fatal error messages
        public static void Fatal(Exception ex)
        {
            if (_isLoggingEnabled)
                _log.Fatal(string.Empty, ex);
        }

        public static void Fatal(Exception ex, string title)
        {
            if (_isLoggingEnabled)
                _log.Fatal(title, ex);
        }

        public static void Fatal(string format, params object[] args)
        {
            if (_isLoggingEnabled)
                _log.Fatal(string.Format(format, args));
        }

        public static void Fatal(Exception ex, string format, params object[] args)
        {
            if (_isLoggingEnabled)
                _log.Fatal(string.Format(format, args), ex);
        }
        #endregion

        private static string GetBanner()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(new String('*', 80));
            // Shows the file version from the executing assembly's file and the assembly's own
            // version number; the two can differ.
            sb.AppendLine(string.Format("{0} version: {1}, configured for {2}", _parameters.AppName, FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion, Assembly.GetExecutingAssembly().GetName().Version));
            sb.AppendLine(string.Format("Interactive user: {0}", Environment.UserInteractive));
            // Under the OSVersion label it writes the process name and pointer width in bits:
            // IntPtr.Size of 8 gives 64, 4 gives 32.
            sb.AppendLine(string.Format("OSVersion: {0}/{1}-bit", Process.GetCurrentProcess().ProcessName, (IntPtr.Size * 8)));
            sb.AppendLine(new String('*', 80));

            return sb.ToString();
        }

        public static string GetLogFolder(bool useShortVariant = false)
        {
            // The short form keeps the literal %AppData% unexpanded, suited to showing a user; the
            // long form is the resolved folder path. Neither form includes the file name or
            // process id.
            return Path.Combine((useShortVariant == true) ? @"%AppData%" : Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), _parameters.LogFolderName);
        }
    }
}
