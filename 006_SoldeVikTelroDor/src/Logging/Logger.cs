/*
 * Static logging facade over log4net, shared by the whole process through static fields.
 * Initialize stores the caller's parameters and obtains the log object. Configure then, under a
 * lock, decides whether logging is allowed and builds a layout and a rolling file appender once.
 * The level methods write only when that allowed flag is set. Call Initialize before Configure,
 * because Configure, IsLoggingEnabled and the private helpers all read the stored parameters.
 */
using System;
using System.Text;
using System.Reflection;
using log4net;
using log4net.Appender;
using Microsoft.Win32;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Logging {
	// Внутренняя реализация, позволяющая отключать логгирование со стороны клиента.
	public sealed class Logger {
		// Метка логгера.
		private const string LogLabel = "[DefaultLogger]";
		// Формат лога.
		private const string LogPattern = "%date{yyyy-MM-dd HH:mm:ss} [%thread] %-5level - %message%newline%exception";
		// Суффикс к названию файла лога.
		private const string LogFileSuffix = "_yyyyMMdd.'log'";
		
		// Используемый логгер.
		private static ILog log;
		// Флаг, говорящий о том, выполнена ли конфигурация лога.
		private static bool isConfigured;
		// Флаг, говорящий о том, разрешен ли лог.
		private static bool isLoggingAllowed;
		// Параметры-идентификаторы логгера, получаемые снаружи.
		private static ILoggerParameters parameters;
		// Объект синхронизации конфигурирования.
		private static readonly object syncRoot = SingletonHolder2532.siw();
		
		/// <summary>
		/// Replaces the stored parameters and the log object on every call without taking syncRoot.
		/// It does not check or reset isConfigured, so a second call after Configure leaves the
		/// earlier appender in place.
		/// </summary>
		public static void Initialize(ILoggerParameters parameters) {
			// Сохранить параметры и инициализировать логгер.
			Logger.parameters = parameters;
			SharedInstanceHolder133.tpe();
			log = SharedInstanceHolder134.tpg(StringDecoder.Decode("", 57386));
		}
		
		/// <summary>
		/// Runs under syncRoot so two threads cannot both pass the isConfigured check and set up
		/// the appender twice. Every exception inside the try is swallowed, leaving isConfigured
		/// false, so a later call starts the setup again from the beginning.
		/// </summary>
		public static void Configure() {
			lock (syncRoot) {
				// Определить, разрешен ли лог, и не сконфигурирован ли он уже.
				isLoggingAllowed = SharedInstanceHolder135.tpi();
				// The allowed flag is recomputed on every call, even after configuration is done,
				// so a later call can switch the level methods off or back on. Setup only runs on
				// the first call that finds logging allowed.
				if (!isLoggingAllowed || isConfigured)
					return;
				
				// Создать разметку по фиксированному шаблону.
				try {
					// Создать и настроить разметку.
					var layout = SharedInstanceHolder136.tpk();
					SharedInstanceHolder138.tpo(layout, SharedInstanceHolder137.tpm());
					SharedInstanceHolder139.tpq(layout, StringDecoder.Decode("", 61310));
					SharedInstanceHolder140.tps(layout);
					
					// Создать настройки ролевого файла вывода.
					var appender = SharedInstanceHolder141.tpu();
					SharedInstanceHolder142.tpw(appender, true);
					SharedInstanceHolder143.tpy(appender, StringDecoder.Decode("", 57627));
					// The folder is built from the ApplicationData root and two values taken from
					// parameters. GetLogFolder uses only the first of these two values.
					string folder = SharedInstanceHolder146.tqe(SingletonHolder4202.svs(Environment.SpecialFolder.ApplicationData), SharedInstanceHolder144.tqa(parameters), SharedInstanceHolder145.tqc(parameters));
					string format = StringDecoder.Decode("", 60120);
					// The process id is combined with the folder and the decoded format to form
					// the value set on the appender, so the resulting path depends on the process
					// id.
					int processId = SharedInstanceHolder148.tqi(SharedInstanceHolder147.tqg());
					SharedInstanceHolder149.tqk(appender, QuoteWrapper.nmj(folder, format, IntRefReader.ngh(ref processId)));
					SharedInstanceHolder151.tqo(appender, SharedInstanceHolder150.tqm());
					// 10485760 is 10 × 1024 × 1024, i.e. 10 MiB.
					SharedInstanceHolder152.tqq(appender, 10485760L);
					SharedInstanceHolder153.tqs(appender, 10);
					SharedInstanceHolder154.tqu(appender, StringDecoder.Decode("", 57554));
					// In log4net, Composite rolling rolls the file both by date and by size.
					SharedInstanceHolder155.tqw(appender, RollingFileAppender.RollingMode.Composite);
					SharedInstanceHolder156.tqy(appender, false);
					SharedInstanceHolder157.tra(appender, layout);
					
					// Проинициализировать настройки логера и настроить лог в режиме runtime.
					SharedInstanceHolder159.tre(appender, SharedInstanceHolder158.trc());
					SharedInstanceHolder160.trg(appender);
					SharedInstanceHolder161.tri(appender);
					
					// Set only after every setup step has succeeded. If any step throws, this line
					// is skipped.
					isConfigured = true;
				} catch (Exception) {}
			}
		}
		
		/// <summary>
		/// The getter returns true only when the key opens and the stored value converts to a
		/// non-zero number. A missing key, a missing value (read with default 0) or any exception
		/// gives false.
		/// </summary>
		public static bool IsLoggingEnabled {
			get {
				// Определить, по значению из реестра разрешен ли лог в текущий момент времени.
				try {
					// The key path comes from parameters, so this property throws internally, and
					// then returns false, if parameters was never set.
					using (var cukey = SharedInstanceHolder163.trm(Registry.CurrentUser, SharedInstanceHolder162.trk(parameters))) {
						if (cukey != null)
							return SharedInstanceHolder165.trq(SharedInstanceHolder031.thg(cukey, SharedInstanceHolder164.tro(parameters), 0)) != 0;
					}
				} catch (Exception) {}
				
				return false;
			}
			// Writes 1 or 0 as a DWORD. If the key cannot be opened or written, nothing is stored
			// and no error reaches the caller.
			set {
				// Установить в реестре то, включен ли лог в текущий момент времени.
				try {
					using (var cukey = SharedInstanceHolder166.trs(Registry.CurrentUser, SharedInstanceHolder162.trk(parameters))) {
						if (cukey != null)
							SharedInstanceHolder167.tru(cukey, SharedInstanceHolder164.tro(parameters), value ? 1 : 0, RegistryValueKind.DWord);
					}
				} catch (Exception) {}
			}
		}
		
		/// <summary>
		/// Every Info, Warning, Error and Fatal overload returns silently until Configure has found
		/// logging allowed. Overloads without a title pass string.Empty as the message.
		/// </summary>
		public static void Info(Exception ex) {
			if (!isLoggingAllowed)
				return;
			
			SharedInstanceHolder168.trw(log, string.Empty, ex);
		}
		
		public static void Info(Exception ex, string title) {
			if (!isLoggingAllowed)
				return;
			
			SharedInstanceHolder168.trw(log, title, ex);
		}
		
		public static void Info(string format, params object[] args) {
			if (!isLoggingAllowed)
				return;
			
			// The format and arguments are combined before the call, so a format that does not
			// match its arguments fails here, not inside log4net.
			SharedInstanceHolder169.trz(log, SingletonHolder1032.rxh(format, args));
		}
		
		public static void Info(Exception ex, string format, params object[] args) {
			if (!isLoggingAllowed)
				return;
			
			SharedInstanceHolder168.trw(log, SingletonHolder1032.rxh(format, args), ex);
		}
		
		/// <summary>
		/// Unlike the other level methods, the Debug overloads neither test isLoggingAllowed nor
		/// pass the log object, so they run even before Initialize or Configure.
		/// </summary>
		public static void Debug(Exception ex) {
			// Проверка не нужна.
			SharedInstanceHolder170.tsb(string.Empty, ex);
		}
		
		public static void Debug(Exception ex, string title) {
			// Проверка не нужна.
			SharedInstanceHolder170.tsb(title, ex);
		}
		
		public static void Debug(string format, params object[] args) {
			// Проверка не нужна.
			SharedInstanceHolder171.tsd(SingletonHolder1032.rxh(format, args));
		}
		
		public static void Debug(Exception ex, string format, params object[] args) {
			// Проверка не нужна.
			SharedInstanceHolder170.tsb(SingletonHolder1032.rxh(format, args), ex);
		}
		
		/// <summary>
		/// Writes only when both conditions hold: Configure found logging allowed, and the check on
		/// the current parameters passes.
		/// </summary>
		private static void Trace(string message) {
			// Если внутреннего разрешения нет, прекратить трассировку.
			if (!isLoggingAllowed)
				return;
			
			if (!SharedInstanceHolder172.tsf(parameters))
				return;
			
			SharedInstanceHolder173.tsh(log, message);
		}
		
		private static void Trace(string message, Exception ex) {
			// Если внутреннего разрешения нет, прекратить трассировку.
			if (!isLoggingAllowed)
				return;
			
			if (!SharedInstanceHolder172.tsf(parameters))
				return;
			
			SharedInstanceHolder174.tsj(log, message, ex);
		}
		
		public static void Warning(Exception ex) {
			if (!isLoggingAllowed)
				return;
			
			SharedInstanceHolder175.tsl(log, string.Empty, ex);
		}
		
		public static void Warning(Exception ex, string title) {
			if (!isLoggingAllowed)
				return;
			
			SharedInstanceHolder175.tsl(log, title, ex);
		}
		
		public static void Warning(string format, params object[] args) {
			if (!isLoggingAllowed)
				return;
			
			SharedInstanceHolder176.tsn(log, SingletonHolder1032.rxh(format, args));
		}
		
		public static void Warning(Exception ex, string format, params object[] args) {
			if (!isLoggingAllowed)
				return;
			
			SharedInstanceHolder175.tsl(log, SingletonHolder1032.rxh(format, args), ex);
		}
		
		public static void Error(Exception ex) {
			if (!isLoggingAllowed)
				return;
			
			SharedInstanceHolder177.tsp(log, string.Empty, ex);
		}
		
		public static void Error(Exception ex, string title) {
			if (!isLoggingAllowed)
				return;
			
			SharedInstanceHolder177.tsp(log, title, ex);
		}
		
		public static void Error(string format, params object[] args) {
			if (!isLoggingAllowed)
				return;
			
			SharedInstanceHolder178.tsr(log, SingletonHolder1032.rxh(format, args));
		}
		
		public static void Error(Exception ex, string format, params object[] args) {
			if (!isLoggingAllowed)
				return;
			
			SharedInstanceHolder177.tsp(log, SingletonHolder1032.rxh(format, args), ex);
		}
		
		public static void Fatal(Exception ex) {
			if (!isLoggingAllowed)
				return;
			
			SharedInstanceHolder179.tst(log, string.Empty, ex);
		}
		
		public static void Fatal(Exception ex, string title) {
			if (!isLoggingAllowed)
				return;
			
			SharedInstanceHolder179.tst(log, title, ex);
		}
		
		public static void Fatal(string format, params object[] args) {
			if (!isLoggingAllowed)
				return;
			
			SharedInstanceHolder180.tsv(log, SingletonHolder1032.rxh(format, args));
		}
		
		public static void Fatal(Exception ex, string format, params object[] args) {
			if (!isLoggingAllowed)
				return;
			
			SharedInstanceHolder179.tst(log, SingletonHolder1032.rxh(format, args), ex);
		}
		
		/// <summary>
		/// The header is framed by two rows of 80 asterisks. Between them are three lines built
		/// from parameters, values read from the same assembly object, and process data. The last
		/// of these values is multiplied by 8 before it is written, so 4 becomes 32 and 8 becomes
		/// 64.
		/// </summary>
		private static string BuildHeader() {
			var builder = StringBuilderFactory2.nml();
			
			SharedInstanceHolder182.tsz(SharedInstanceHolder181.tsx(builder, '*', 80));
			SharedInstanceHolder182.tsz(SharedInstanceHolder190.ttp(builder, StringDecoder.Decode("", 60295), SharedInstanceHolder183.ttb(parameters), SharedInstanceHolder187.ttj(SharedInstanceHolder186.tth(SharedInstanceHolder185.ttf(SharedInstanceHolder184.ttd()))), SharedInstanceHolder189.ttn(SharedInstanceHolder188.ttl(SharedInstanceHolder184.ttd()))));
			SharedInstanceHolder182.tsz(StringBuilderLabelWriter.nhh(builder, StringDecoder.Decode("", 57650), SharedInstanceHolder191.ttr()));
			SharedInstanceHolder182.tsz(SharedInstanceHolder193.ttv(builder, StringDecoder.Decode("", 61868), SharedInstanceHolder192.ttt(SharedInstanceHolder147.tqg()), SingletonHolder3502.sqi() * 8));
			SharedInstanceHolder182.tsz(SharedInstanceHolder181.tsx(builder, '*', 80));
			
			return StringBuilderToString.nhj(builder);
		}
		
		/// <summary>
		/// With useShortVariant a fixed decoded root replaces the ApplicationData folder. Either
		/// way, only the first parameter value is joined to the root.
		/// </summary>
		public static string GetLogFolder(bool useShortVariant = false) {
			return StringBuilderToString.nhj(PathJoiner.qhq(useShortVariant ? StringDecoder.Decode("", 58802) : SingletonHolder4202.svs(Environment.SpecialFolder.ApplicationData), SharedInstanceHolder144.tqa(parameters)));
		}
		
		/// <summary>
		/// Builds a description string step by step. If the first value fails the string check, it
		/// falls back to the operating system description, or to null when that lookup fails or
		/// throws.
		/// </summary>
		private static string GetSystemInfo() {
			// Создать диагностическую информацию.
			string location = SharedInstanceHolder195.ttz(SharedInstanceHolder194.ttx());
			
			// Если основной информации нет, вернуть версию операционной системы.
			if (SpatialReferenceStringChecker.nlx(location)) {
				try {
					var os = SharedInstanceHolder202.tun();
					if (os != null)
						return SharedInstanceHolder203.tup(os);
				} catch { }
				
				return null;
			}
			
			// The first number is appended only when it is above zero, and the second is
			// considered only inside that branch. For example, 0 followed by 3 appends neither
			// number.
			if (SharedInstanceHolder196.tub(SharedInstanceHolder194.ttx()) > 0) {
				ushort number = SharedInstanceHolder196.tub(SharedInstanceHolder194.ttx());
				location = QuoteWrapper.nmj(location, StringDecoder.Decode("", 60965), SharedInstanceHolder197.tud(ref number));
				
				if (SharedInstanceHolder198.tuf(SharedInstanceHolder194.ttx()) > 0) {
					number = SharedInstanceHolder198.tuf(SharedInstanceHolder194.ttx());
					location = QuoteWrapper.nmj(location, StringDecoder.Decode("", 62970), SharedInstanceHolder197.tud(ref number));
				}
			}
			
			location = PathBuilder.nmv(location, StringDecoder.Decode("", 62325), SharedInstanceHolder199.tuh(SharedInstanceHolder194.ttx()), StringDecoder.Decode("", 58686));
			var fileName = SharedInstanceHolder200.tuj(SharedInstanceHolder194.ttx());
			
			// When fileName passes the check, it is wrapped between two decoded pieces. Otherwise
			// one of two decoded strings is appended, chosen by a boolean test.
			if (!SpatialReferenceStringChecker.nlx(fileName))
				location = PathBuilder.nmv(location, StringDecoder.Decode("", 61805), fileName, StringDecoder.Decode("", 61574));
			else
				location = QuoteWrapper.nmj(location, StringDecoder.Decode("", 60859), SharedInstanceHolder201.tul() ? StringDecoder.Decode("", 58259) : StringDecoder.Decode("", 61003));
			
			return location;
		}
		
		/// <summary>
		/// Appends five pieces in a fixed order: a decoded literal, a value from the assembly, a
		/// literal, a second value from the assembly, and a closing literal. Nothing is written
		/// before or after these pieces, so the caller supplies any separators.
		/// </summary>
		private static void AppendAssemblyInfo(StringBuilder builder, Assembly assembly) {
			StringBuilderAppender2.nhf(builder, StringDecoder.Decode("", 61488));
			StringBuilderAppender2.nhf(builder, SharedInstanceHolder204.tur(assembly));
			StringBuilderAppender2.nhf(builder, StringDecoder.Decode("", 58302));
			StringBuilderAppender2.nhf(builder, SharedInstanceHolder185.ttf(assembly));
			StringBuilderAppender2.nhf(builder, StringDecoder.Decode("", 60219));
		}
	}
}
