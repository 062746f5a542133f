/*
 * Logger is a static front end over log4net. Initialize stores the parameters and fetches the
 * ILog, and Configure builds a layout and a rolling file appender once per process under a lock.
 * Every level method writes only while isEnabled is true. isEnabled starts false and is set only
 * inside Configure, so nothing is written before Configure runs. Initialize must come first,
 * because Configure, IsLoggingEnabled and the level methods read loggerParameters or log. If
 * Configure enables logging without a prior Initialize, log is still null and the level methods
 * throw.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using log4net;
using log4net.Appender;
using log4net.Layout;
using Microsoft.Win32;

namespace SoldeVik.TelroDor.Logging
{
    public sealed class Logger
    {
        private const string DefaultLoggerName = "[DefaultLogger]";
        private const string LogPattern = "%date{yyyy-MM-dd HH:mm:ss} [%thread] %-5level - %message%newline%exception";
        private const string LogDatePattern = "_yyyyMMdd.'log'";
        /// <summary>
        /// Serialises Configure so that two threads cannot both build and register an appender.
        /// </summary>
        private static readonly object syncRoot = new object();
        private static ILog log;
        /// <summary>
        /// Becomes true only after the appender has been activated and handed on without an
        /// exception, so a failed attempt leaves it false and the next Configure call tries again.
        /// </summary>
        private static bool isConfigured;
        /// <summary>
        /// Refreshed from FlagReader.fzn on every Configure call, even after configuration is done,
        /// so a later call can switch writing off or on again without rebuilding the appender.
        /// </summary>
        private static bool isEnabled;
        private static ILoggerParameters loggerParameters;

        /// <summary>
        /// Takes no lock, and each call replaces the stored parameters and the ILog reference. Call
        /// it before Configure, since the appender's file name and the registry path are derived
        /// from these parameters.
        /// </summary>
        public static void Initialize(ILoggerParameters parameters)
        {
            loggerParameters = parameters;
            global::SoldeVik.TelroDor.Internal.LoggerBootstrap.fzj();
            log = LogManager.GetLogger(global::SoldeVik.TelroDor.Internal.StringDecryptor.DecryptString("", 60918));
        }

        public static void Configure()
        {
            // Uses the Monitor.Enter overload with a ref flag, so the finally block releases
            // syncRoot only if the lock was actually acquired.
            bool hasLock = false;
            try
            {
                global::System.Threading.Monitor.Enter(syncRoot, ref hasLock);
                isEnabled = global::SoldeVik.TelroDor.Internal.FlagReader.fzn();
                // Returning here still runs the finally block, so the lock is released on this
                // early exit too.
                if (!isEnabled || isConfigured)
                    return;

                // Any exception while building the layout or appender is swallowed. isConfigured
                // then stays false and logging is left without this appender.
                try
                {
                    PatternLayout layout = new PatternLayout();
                    global::SoldeVik.TelroDor.Internal.ana.fzt(layout, global::SoldeVik.TelroDor.Internal.amz.fzr());
                    global::SoldeVik.TelroDor.Internal.anb.fzv(layout, global::SoldeVik.TelroDor.Internal.StringDecryptor.DecryptString("", 60981));
                    global::SoldeVik.TelroDor.Internal.LayoutRegistrar.fzx(layout);

                    // The process id is passed into the file name so that separate processes
                    // running at once get distinct log files.
                    int processId = Process.GetCurrentProcess().Id;
                    // MaxFileSize 10485760 is 10 × 1024 × 1024 bytes, that is 10 MiB. Composite
                    // rolling starts a new file when the date pattern changes or the size is
                    // reached, keeping up to 10 size backups. With StaticLogFileName false, the
                    // date pattern becomes part of the active file's name.
                    RollingFileAppender appender = new RollingFileAppender
                    {
                        AppendToFile = true,
                        DatePattern = global::SoldeVik.TelroDor.Internal.StringDecryptor.DecryptString("", 59988),
                        File = global::SoldeVik.TelroDor.Internal.StringFormatter.ewa(
                            global::SoldeVik.TelroDor.Internal.LogFileNameBuilder.gaj(
                                global::System.Environment.GetFolderPath(global::System.Environment.SpecialFolder.ApplicationData),
                                global::SoldeVik.TelroDor.Internal.ParameterNameProvider.gaf(loggerParameters),
                                global::SoldeVik.TelroDor.Internal.ParameterVersionProvider.gah(loggerParameters)),
                            global::SoldeVik.TelroDor.Internal.StringDecryptor.DecryptString("", 62730),
                            processId.ToString()),
                        LockingModel = global::SoldeVik.TelroDor.Internal.LayoutProvider.gar(),
                        MaxFileSize = 10485760L,
                        MaxSizeRollBackups = 10,
                        Name = global::SoldeVik.TelroDor.Internal.StringDecryptor.DecryptString("", 58846),
                        RollingStyle = RollingFileAppender.RollingMode.Composite,
                        StaticLogFileName = false,
                        Layout = layout,
                        Encoding = global::SoldeVik.TelroDor.Internal.EncodingProvider.gbh()
                    };
                    // log4net applies the properties set above only when ActivateOptions is
                    // called, so it must follow all assignments and precede handing the appender
                    // on.
                    appender.ActivateOptions();
                    global::SoldeVik.TelroDor.Internal.AppenderInitializer.gbn(appender);
                    // Reached only when every step above succeeded, which marks the one-time setup
                    // as done.
                    isConfigured = true;
                }
                catch (Exception) { }
            }
            finally
            {
                if (hasLock)
                    global::System.Threading.Monitor.Exit(syncRoot);
            }
        }

        /// <summary>
        /// Reads a value under HKEY_CURRENT_USER at a path and value name derived from
        /// loggerParameters. This property never reads or writes isEnabled.
        /// </summary>
        public static bool IsLoggingEnabled
        {
            get
            {
                try
                {
                    // The key is opened read-only and disposed by the using block on every path,
                    // including the early return.
                    using (RegistryKey key = Registry.CurrentUser.OpenSubKey(global::SoldeVik.TelroDor.Internal.RegistryPathProvider.gbp(loggerParameters)))
                    {
                        // A missing key gives false, and a missing value defaults to 0, which also
                        // gives false. Any nonzero number counts as enabled, so a DWORD of 2
                        // yields true. A value that Convert.ToInt32 cannot convert throws and is
                        // caught below.
                        return key != null &&
                            Convert.ToInt32(key.GetValue(global::SoldeVik.TelroDor.Internal.ValueNameProvider.gbt(loggerParameters), 0)) != 0;
                    }
                }
                catch (Exception) { }
                // Reached only when opening or converting threw.
                return false;
            }
            // Stores true as DWORD 1 and false as DWORD 0. The write is skipped without notice if
            // RegistryKeyWriteOpener.gbx returns null, and any exception is swallowed.
            set
            {
                try
                {
                    using (RegistryKey key = global::SoldeVik.TelroDor.Internal.RegistryKeyWriteOpener.gbx(Registry.CurrentUser, global::SoldeVik.TelroDor.Internal.RegistryPathProvider.gbp(loggerParameters)))
                    {
                        if (key != null)
                            key.SetValue(global::SoldeVik.TelroDor.Internal.ValueNameProvider.gbt(loggerParameters), value ? 1 : 0, RegistryValueKind.DWord);
                    }
                }
                catch (Exception) { }
            }
        }

        #region Info
        /// <summary>
        /// Overloads that take only an exception pass an empty message, so the log entry carries
        /// just the exception text.
        /// </summary>
        public static void Info(Exception ex)
        {
            if (!isEnabled)
                return;
            log.Info(string.Empty, ex);
        }

        public static void Info(Exception ex, string title)
        {
            if (!isEnabled)
                return;
            log.Info(title, ex);
        }

        /// <summary>
        /// Formatting happens after the isEnabled check, so when logging is off a bad format string
        /// costs nothing and throws nothing. When logging is on, a FormatException is not caught.
        /// </summary>
        public static void Info(string format, params object[] args)
        {
            if (!isEnabled)
                return;
            log.Info(string.Format(format, args));
        }

        public static void Info(Exception ex, string format, params object[] args)
        {
            if (!isEnabled)
                return;
            log.Info(string.Format(format, args), ex);
        }

        /// <summary>
        /// Unlike the other levels, the Debug overloads format their message before WriteDebug
        /// checks isEnabled. string.Format therefore runs, and can throw, even while logging is
        /// disabled.
        /// </summary>
        public static void Debug(Exception ex)
        {
            WriteDebug(string.Empty, ex);
        }

        public static void Debug(Exception ex, string title)
        {
            WriteDebug(title, ex);
        }

        public static void Debug(string format, params object[] args)
        {
            WriteDebug(string.Format(format, args));
        }

        public static void Debug(Exception ex, string format, params object[] args)
        {
            WriteDebug(string.Format(format, args), ex);
        }

        /// <summary>
        /// Debug output needs two conditions, isEnabled and a true result from
        /// LoggingConfigChecker.gcj(loggerParameters). That check is repeated on every call rather
        /// than cached.
        /// </summary>
        private static void WriteDebug(string message)
        {
            if (!isEnabled)
                return;
            if (!global::SoldeVik.TelroDor.Internal.LoggingConfigChecker.gcj(loggerParameters))
                return;
            log.Debug(message);
        }

        /// <summary>
        /// Same two gates as the message-only variant, then passes the exception to log4net so its
        /// details follow the message.
        /// </summary>
        private static void WriteDebug(string message, Exception ex)
        {
            if (!isEnabled)
                return;
            if (!global::SoldeVik.TelroDor.Internal.LoggingConfigChecker.gcj(loggerParameters))
                return;
            log.Debug(message, ex);
        }
        #endregion

        #region Warning
        /// <summary>
        /// Maps to log4net's Warn level. The four overloads differ only in how the message and
        /// exception are supplied, and all of them return at once while isEnabled is false.
        /// </summary>
        public static void Warning(Exception ex)
        {
            if (!isEnabled)
                return;
            log.Warn(string.Empty, ex);
        }

        public static void Warning(Exception ex, string title)
        {
            if (!isEnabled)
                return;
            log.Warn(title, ex);
        }

        public static void Warning(string format, params object[] args)
        {
            if (!isEnabled)
                return;
            log.Warn(string.Format(format, args));
        }

        public static void Warning(Exception ex, string format, params object[] args)
        {
            if (!isEnabled)
                return;
            log.Warn(string.Format(format, args), ex);
        }
        #endregion

        #region Error
        /// <summary>
        /// Each Error overload checks isEnabled before any formatting or log4net call.
        /// </summary>
        public static void Error(Exception ex)
        {
            if (!isEnabled)
                return;
            log.Error(string.Empty, ex);
        }

        public static void Error(Exception ex, string title)
        {
            if (!isEnabled)
                return;
            log.Error(title, ex);
        }

        public static void Error(string format, params object[] args)
        {
            if (!isEnabled)
                return;
            log.Error(string.Format(format, args));
        }

        public static void Error(Exception ex, string format, params object[] args)
        {
            if (!isEnabled)
                return;
            log.Error(string.Format(format, args), ex);
        }
        #endregion

        #region Fatal
        /// <summary>
        /// Fatal follows the same pattern as Error, including formatting after the enabled check.
        /// </summary>
        public static void Fatal(Exception ex)
        {
            if (!isEnabled)
                return;
            log.Fatal(string.Empty, ex);
        }

        public static void Fatal(Exception ex, string title)
        {
            if (!isEnabled)
                return;
            log.Fatal(title, ex);
        }

        public static void Fatal(string format, params object[] args)
        {
            if (!isEnabled)
                return;
            log.Fatal(string.Format(format, args));
        }

        public static void Fatal(Exception ex, string format, params object[] args)
        {
            if (!isEnabled)
                return;
            log.Fatal(string.Format(format, args), ex);
        }
        #endregion

        private static string BuildHeader()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(new string('*', 80));
            sb.AppendLine(string.Format(global::SoldeVik.TelroDor.Internal.StringDecryptor.DecryptString("", 62164), global::SoldeVik.TelroDor.Internal.ParameterCompanyProvider.gdf(loggerParameters), global::SoldeVik.TelroDor.Internal.OperatingSystemNameFormatter.gdn(global::SoldeVik.TelroDor.Internal.OperatingSystemVersionFormatter.gdl(global::SoldeVik.TelroDor.Internal.OperatingSystemVersionAccessor.gdj(Environment.OSVersion))), global::SoldeVik.TelroDor.Internal.RuntimeVersionFormatter.gdr(global::SoldeVik.TelroDor.Internal.RuntimeInfoProvider.gdp(Environment.OSVersion))));
            sb.AppendLine(string.Format(global::SoldeVik.TelroDor.Internal.StringDecryptor.DecryptString("", 57791), global::SoldeVik.TelroDor.Internal.ClrVersionProvider.gdv()));
            sb.AppendLine(string.Format(global::SoldeVik.TelroDor.Internal.StringDecryptor.DecryptString("", 62107), global::SoldeVik.TelroDor.Internal.ProcessNameReader.gdx(Process.GetCurrentProcess()), 8 * IntPtr.Size));
            sb.AppendLine(new string('*', 80));
            return sb.ToString();
        }

        /// <summary>
        /// With the default false, the folder is the user's ApplicationData folder combined with
        /// the name from ParameterNameProvider.gaf. Configure passes that same folder and name to
        /// LogFileNameBuilder.gaj for the file name. With true, a fixed string replaces the
        /// ApplicationData folder while the second part stays the same.
        /// </summary>
        public static string GetLogFolder(bool useShortVariant = false)
        {
            return global::System.IO.Path.Combine((useShortVariant ? global::SoldeVik.TelroDor.Internal.StringDecryptor.DecryptString("", 62573) : global::System.Environment.GetFolderPath(global::System.Environment.SpecialFolder.ApplicationData)), global::SoldeVik.TelroDor.Internal.ParameterNameProvider.gaf(loggerParameters));
        }

        private static string BuildSystemDescription()
        {
            string description = global::SoldeVik.TelroDor.Internal.AssemblyLocationReader.ged(global::SoldeVik.TelroDor.Internal.EntryAssemblyProvider.geb());
            if (string.IsNullOrEmpty(description))
            {
                try
                {
                    OperatingSystem operatingSystem = global::SoldeVik.TelroDor.Internal.CurrentExceptionProvider.geu();
                    if (operatingSystem != null)
                        return global::SoldeVik.TelroDor.Internal.ExceptionMessageReader.gew(operatingSystem);
                }
                catch
                {
                }

                return null;
            }

            if (global::SoldeVik.TelroDor.Internal.AssemblyLengthReader.geh(global::SoldeVik.TelroDor.Internal.EntryAssemblyProvider.geb()) > 0)
            {
                description = global::SoldeVik.TelroDor.Internal.StringFormatter.ewa(description, global::SoldeVik.TelroDor.Internal.StringDecryptor.DecryptString("", 59013), global::SoldeVik.TelroDor.Internal.AssemblyLengthReader.geh(global::SoldeVik.TelroDor.Internal.EntryAssemblyProvider.geb()).ToString());
                if (global::SoldeVik.TelroDor.Internal.AssemblyOffsetReader.gel(global::SoldeVik.TelroDor.Internal.EntryAssemblyProvider.geb()) > 0)
                    description = global::SoldeVik.TelroDor.Internal.StringFormatter.ewa(description, global::SoldeVik.TelroDor.Internal.StringDecryptor.DecryptString("", 61598), global::SoldeVik.TelroDor.Internal.AssemblyOffsetReader.gel(global::SoldeVik.TelroDor.Internal.EntryAssemblyProvider.geb()).ToString());
            }
            description = global::SoldeVik.TelroDor.Internal.PathCombiner2.dva(description, global::SoldeVik.TelroDor.Internal.StringDecryptor.DecryptString("", 57898), global::SoldeVik.TelroDor.Internal.AssemblyCompanyReader.gen(global::SoldeVik.TelroDor.Internal.EntryAssemblyProvider.geb()), global::SoldeVik.TelroDor.Internal.StringDecryptor.DecryptString("", 57834));

            string extraText = global::SoldeVik.TelroDor.Internal.AssemblyTitleReader.gep(global::SoldeVik.TelroDor.Internal.EntryAssemblyProvider.geb());
            if (!string.IsNullOrEmpty(extraText))
                description = global::SoldeVik.TelroDor.Internal.PathCombiner2.dva(description, global::SoldeVik.TelroDor.Internal.StringDecryptor.DecryptString("", 59771), extraText, global::SoldeVik.TelroDor.Internal.StringDecryptor.DecryptString("", 61586));
            else
                description = global::SoldeVik.TelroDor.Internal.StringFormatter.ewa(description, global::SoldeVik.TelroDor.Internal.StringDecryptor.DecryptString("", 61211), (global::SoldeVik.TelroDor.Internal.ProcessInteractiveChecker.ger() ? global::SoldeVik.TelroDor.Internal.StringDecryptor.DecryptString("", 59240) : global::SoldeVik.TelroDor.Internal.StringDecryptor.DecryptString("", 57350)));

            return description;
        }

        private static void AppendAssemblyInfo(StringBuilder sb, Assembly appAssembly)
        {
            sb.Append(global::SoldeVik.TelroDor.Internal.StringDecryptor.DecryptString("", 57366));
            sb.Append(global::SoldeVik.TelroDor.Internal.AssemblyNameFormatter.gfa(appAssembly));
            sb.Append(global::SoldeVik.TelroDor.Internal.StringDecryptor.DecryptString("", 60808));
            sb.Append(global::SoldeVik.TelroDor.Internal.OperatingSystemVersionAccessor.gdj(appAssembly));
            sb.Append(global::SoldeVik.TelroDor.Internal.StringDecryptor.DecryptString("", 63334));
        }
    }
}
