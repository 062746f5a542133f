/*
 * Reads and manages a license record for the running product and launches an external manager
 * process. The public properties each pass the record from SingletonHolder5232.tea(this) to their
 * own accessor. CurrentLicense keeps a cached primary record and reloads it once the value derived
 * from the time since lastRefresh exceeds 60. CheckLicenseKey tries a key through the nested
 * ExpiryChecker and then through status queries that decide whether another key check may run. The
 * manager path comes from the 32-bit LocalMachine registry view, and WatchProcess tells a callback
 * whether a value read after the process exits differs from the one captured before launch.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using Microsoft.Win32;


namespace SoldeVik.TelroDor.Internal
{
	/// <summary>
	/// Static helpers at the end read single fields from a record that may be null, so callers need
	/// no null checks of their own.
	/// </summary>
	internal sealed class LicenseChecker2
	{
		/// <summary>
		/// Each property below passes the record from SingletonHolder5232.tea(this) to a different
		/// accessor and returns its result directly, with no caching or null handling at this
		/// level.
		/// </summary>
		public bool IsExpired
		{
			get
			{
				return SingletonHolder5242.tec(SingletonHolder5232.tea(this));
			}
		}

		public bool IsTrial
		{
			get
			{
				return SingletonHolder5252.tee(SingletonHolder5232.tea(this));
			}
		}

		public bool IsPerpetual
		{
			get
			{
				return SingletonHolder5262.teg(SingletonHolder5232.tea(this));
			}
		}

		public bool IsSubscription
		{
			get
			{
				return SingletonHolder5272.tei(SingletonHolder5232.tea(this));
			}
		}

		public bool IsEvaluation
		{
			get
			{
				return SingletonHolder5282.tek(SingletonHolder5232.tea(this));
			}
		}

		public bool IsLocked
		{
			get
			{
				return SingletonHolder529.tem(SingletonHolder5232.tea(this));
			}
		}

		public bool IsRevoked
		{
			get
			{
				return SingletonHolder530.teo(SingletonHolder5232.tea(this));
			}
		}

		public string LicenseOwner
		{
			get
			{
				return SingletonHolder531.teq(SingletonHolder5232.tea(this));
			}
		}

		public string LicenseKey
		{
			get
			{
				return SingletonHolder532.tes(SingletonHolder5232.tea(this));
			}
		}

		public string ProductName
		{
			get
			{
				return SingletonHolder533.teu(SingletonHolder5232.tea(this));
			}
		}

		public string ManagerVersionText
		{
			get
			{
				return SingletonHolder534.tew(SingletonHolder5232.tea(this));
			}
		}

		public int MaxSeats
		{
			get
			{
				return SharedInstanceHolder001.tey(SingletonHolder5232.tea(this));
			}
		}

		public int UsedSeats
		{
			get
			{
				return SharedInstanceHolder002.tfa(SingletonHolder5232.tea(this));
			}
		}

		public TimeSpan RemainingTime
		{
			get
			{
				return SharedInstanceHolder003.tfc(SingletonHolder5232.tea(this));
			}
		}

		public int GraceDays
		{
			get
			{
				return SharedInstanceHolder004.tfe(SingletonHolder5232.tea(this));
			}
		}

		public DateTime? ExpiryDate
		{
			get
			{
				return SharedInstanceHolder005.tfg(SingletonHolder5232.tea(this));
			}
		}

		public DateTime? ActivationDate
		{
			get
			{
				return SharedInstanceHolder006.tfi(SingletonHolder5232.tea(this));
			}
		}

		public bool IsActivated
		{
			get
			{
				return SharedInstanceHolder007.tfk(SingletonHolder5232.tea(this));
			}
		}

		public bool IsOffline
		{
			get
			{
				return SharedInstanceHolder008.tfm(SingletonHolder5232.tea(this));
			}
		}

		internal int Flags
		{
			get
			{
				return SharedInstanceHolder009.tfo(SingletonHolder5232.tea(this));
			}
		}

		/// <summary>
		/// Code handed to SharedInstanceHolder080.tlc by HasFeatureA; FeatureBCode plays the same
		/// role for HasFeatureB.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private const int FeatureACode = 102;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private const int FeatureBCode = 103;

		/// <summary>
		/// Last primary record picked by CurrentLicense. It is reused until the interval check
		/// fails, dropped by ClearCache and replaced by RefreshLicense.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DataRecord cachedLicense;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private static LicenseChecker2 instance;

		/// <summary>
		/// MinValue marks the cache as stale. CurrentLicense stamps it with
		/// SingletonHolder1742.sct() each time it reloads or confirms the record, and ClearCache
		/// resets it.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime lastRefresh = DateTime.MinValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly ExpiryChecker expiryChecker;

		/// <summary>
		/// Subkey that IsManagerEnabled opens under both CurrentUser and LocalMachine.
		/// </summary>
		private readonly string registryKeyPath = StringDecoder.Decode("", 60700);

		public static LicenseChecker2 Instance
		{
			get
			{
				// Lazily builds the shared checker on the first read and stores it, so later reads
				// return that same object.
				LicenseChecker2 result = instance;
				if (result == null)
				{
					result = SharedInstanceHolder011.tfs(SharedInstanceHolder010.tfq());
					instance = result;
				}
				return result;
			}
		}

		public static string MachineId
		{
			get
			{
				// Built by the same call chain that RunLicenseManager passes as its
				// VersionGlobalId argument.
				return SingletonHolder0742.rvb(SharedInstanceHolder013.tfw(SharedInstanceHolder012.tfu()));
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public DataRecord CurrentLicense
		{
			get
			{
				try
				{
					// While a cached record exists and the value read from the elapsed time is 60
					// or less, the cached record is returned without reloading anything.
					if (cachedLicense != null)
					{
						TimeSpan elapsed = SingletonHolder1752.scv(SingletonHolder1742.sct(), lastRefresh);
						if (!(SharedInstanceHolder014.tfy(ref elapsed) > 60d))
						{
							return cachedLicense;
						}
					}
					// Reloads the records, keeps those whose scf value (the one GetGuid returns)
					// matches tlk's value under sch and that also pass tlm. The first survivor in
					// Primary read mode becomes the candidate.
					IEnumerable<DataRecord> records = SingletonHolder1462.sap(SharedInstanceHolder013.tfw(SharedInstanceHolder012.tfu()));
					DataRecord[] candidates = records.Where((DataRecord item) => SingletonHolder1682.sch(SingletonHolder1672.scf(item), SharedInstanceHolder084.tlk(SharedInstanceHolder012.tfu())) && SharedInstanceHolder085.tlm(item)).ToArray();
					DataRecord primary = candidates.FirstOrDefault((DataRecord item) => SharedInstanceHolder086.tlo(item) == ReadMode.Primary);
					// If the reloaded primary has the same Flags as the cached record, the old
					// object is kept and only the timestamp moves. Callers holding it therefore
					// keep the same instance.
					if (cachedLicense != null && primary != null && SharedInstanceHolder009.tfo(cachedLicense) == SharedInstanceHolder009.tfo(primary))
					{
						lastRefresh = SingletonHolder1742.sct();
						return cachedLicense;
					}
					// tga runs before the swap. cachedLicense becomes null when no Primary
					// candidate exists, so the next read reloads again.
					SharedInstanceHolder015.tga(this);
					cachedLicense = primary;
					lastRefresh = SingletonHolder1742.sct();
					return cachedLicense;
				}
				catch (Exception e)
				{
					// The failure is logged and then rethrown, so callers still see the exception.
					SingletonHolder476.pxe(e, StringDecoder.Decode("", 57872));
					throw;
				}
			}
		}

		/// <summary>
		/// The checker is kept for CheckLicenseKey, which passes it along with this instance and
		/// the key.
		/// </summary>
		internal LicenseChecker2(ExpiryChecker checker)
		{
			expiryChecker = checker;
		}

		internal static bool IsValidRecord(DataRecord record)
		{
			// Null fails, and so does any record that the IsPerpetual accessor (teg) marks. A
			// record for which tgc is false is accepted without further checks.
			if (record == null)
			{
				return false;
			}
			if (SingletonHolder5262.teg(record))
			{
				return false;
			}
			if (!SharedInstanceHolder016.tgc(record))
			{
				return true;
			}
			int? value = SharedInstanceHolder017.tge(record);
			// Otherwise the tge value must pass ryt, and its ryv result must equal rvt(). The
			// value is read again from the record before each use.
			if (!SingletonHolder1222.ryt(ref value))
			{
				return false;
			}
			value = SharedInstanceHolder017.tge(record);
			return SingletonHolder1232.ryv(ref value) == SingletonHolder0832.rvt();
		}

		internal void ClearCache()
		{
			lastRefresh = DateTime.MinValue;
			if (cachedLicense != null)
			{
				// tga is applied to the old record before the reference is dropped. With the cache
				// null and lastRefresh at MinValue, the next CurrentLicense read reloads.
				SharedInstanceHolder018.tgg(cachedLicense);
				cachedLicense = null;
			}
		}

		public bool CheckLicenseKey(string key, bool activate = false)
		{
			DataRecord current = SingletonHolder5232.tea(this);
			// With no current record and no activation requested, only tgi(ErrorCode.None) decides
			// whether the key check tgk runs.
			if (current == null && !activate)
			{
				if (!SharedInstanceHolder019.tgi(ErrorCode.None))
				{
					return false;
				}
				return SharedInstanceHolder020.tgk(this, key, true);
			}
			// A passing check through expiryChecker succeeds at once. When activating, its failure
			// is final and no status query follows.
			if (SharedInstanceHolder021.tgm(expiryChecker, this, key, true))
			{
				return true;
			}
			if (activate)
			{
				return false;
			}
			ErrorCode status = SharedInstanceHolder022.tgo(this);
			// ServiceUnavailable logs a message and allows one more key check only if tgi accepts
			// RetryAllowed. Any other status is passed to tgi unchanged as the gate.
			if (status == ErrorCode.ServiceUnavailable)
			{
				SharedInstanceHolder023.tgq(StringDecoder.Decode("", 62582));
				if (SharedInstanceHolder019.tgi(ErrorCode.RetryAllowed))
				{
					return SharedInstanceHolder020.tgk(this, key, true);
				}
				return false;
			}
			if (!SharedInstanceHolder019.tgi(status))
			{
				return false;
			}
			return SharedInstanceHolder020.tgk(this, key, true);
		}

		internal static bool QueryStatus(ErrorCode code)
		{
			try
			{
				// The source is created from a type resolved by tgs from a decoded name. If the
				// instance does not implement IStatusSource, the result is false.
				IStatusSource source = SharedInstanceHolder025.CreateInstance(SharedInstanceHolder024.tgs(StringDecoder.Decode("", 57732))) as IStatusSource;
				bool result;
				if (source == null)
				{
					result = false;
				}
				else
				{
					result = SharedInstanceHolder026.tgw(source, code);
				}
				return result;
			}
			catch (Exception e)
			{
				// Exceptions raised while creating or querying the source are logged here and turn
				// into false, so callers only ever see a boolean.
				SharedInstanceHolder027.tgy(e, StringDecoder.Decode("", 59089));
			}
			return false;
		}

		internal static Process CreateManagerProcess(bool interactive, string arguments)
		{
			string path;
			// The 32-bit registry view is opened explicitly. Both keys are disposed before the
			// process is configured.
			RegistryKey registryKey = SharedInstanceHolder028.tha(RegistryHive.LocalMachine, RegistryView.Registry32);
			using (registryKey)
			{
				using (RegistryKey registryKey2 = SharedInstanceHolder029.thc(registryKey, StringDecoder.Decode("", 59850), false))
				{
					// An absent subkey and a path that ContentValidator.Exists rejects both throw,
					// so a Process is only built for a path that passed this check.
					if (registryKey2 == null)
					{
						throw SingletonHolder3242.soi(SharedInstanceHolder030.the());
					}
					path = SingletonHolder480.pxm(SharedInstanceHolder031.thg(registryKey2, StringDecoder.Decode("", 58973), null));
					if (!ContentValidator.Exists(path))
					{
						throw SharedInstanceHolder032.thi(SharedInstanceHolder030.the(), path);
					}
				}
			}
			ProcessStartInfo processStartInfo = SharedInstanceHolder033.thk();
			SharedInstanceHolder034.thm(processStartInfo, true);
			// The interactive flag is inverted before it is handed to tho.
			SharedInstanceHolder035.tho(processStartInfo, !interactive);
			SharedInstanceHolder036.thq(processStartInfo, cbh.qxo(path));
			SharedInstanceHolder037.ths(processStartInfo, path);
			SharedInstanceHolder038.thu(processStartInfo, arguments);
			Process process = SharedInstanceHolder039.thw();
			SharedInstanceHolder040.thy(process, processStartInfo);
			SharedInstanceHolder041.tia(process, true);
			return process;
		}

		internal void WatchProcess(Process process, Action<bool> callback, int expectedCode)
		{
			// Captures the SynchronizationContext current at call time, so completion is handed to
			// the caller's context rather than to the thread raising Exited.
			SynchronizationContext context = SharedInstanceHolder043.tie();

			void NotifyCompletion(object state)
			{
				// tga runs on every completion, even when no callback was supplied.
				SharedInstanceHolder015.tga(this);
				if (callback == null)
				{
					return;
				}
				// The callback receives true when the value from tiw(this) after exit differs from
				// expectedCode.
				SharedInstanceHolder089.tlu(callback, expectedCode != SharedInstanceHolder051.tiw(this));
			}

			void OnProcessExited(object sender, EventArgs e)
			{
				if (sender is Process exited)
				{
					// The handler detaches itself from the process that raised the event, so each
					// watched process reports completion once.
					SharedInstanceHolder087.tlq(exited, new EventHandler(OnProcessExited));
				}
				SharedInstanceHolder088.tls(context, new SendOrPostCallback(NotifyCompletion), null);
			}

			// The Exited handler is attached before tii and tik are called on the process.
			SharedInstanceHolder044.tig(process, new EventHandler(OnProcessExited));
			SharedInstanceHolder045.tii(process);
			SharedInstanceHolder046.tik(process, 2000);
		}

		private static void AppendArgument(StringBuilder builder, LicManagerArgs argument, object value)
		{
			// Arguments that tim rejects for the LicManagerArgs type are dropped without any
			// error.
			if (!SharedInstanceHolder047.tim(TypeHandleResolver.Resolve(typeof(LicManagerArgs).TypeHandle), argument))
			{
				return;
			}
			// A space is added only when the builder already has text that does not end in a
			// space. The first argument gets no leading space and no doubled spaces appear. For
			// example, "X" becomes "X " before the next label is written.
			if (SharedInstanceHolder048.tio(builder) > 0 && SharedInstanceHolder049.tiq(builder, SharedInstanceHolder048.tio(builder) - 1) != ' ')
			{
				StringBuilderAppender.nhd(builder, ' ');
			}
			switch (argument)
			{
			case LicManagerArgs.ManagerVersion:
				StringBuilderLabelWriter.nhh(builder, StringDecoder.Decode("", 62506), value);
				break;
			case LicManagerArgs.ActionType:
				StringBuilderLabelWriter.nhh(builder, StringDecoder.Decode("", 62230), value);
				break;
			case LicManagerArgs.VersionGlobalId:
				StringBuilderLabelWriter.nhh(builder, StringDecoder.Decode("", 61942), value);
				break;
			case LicManagerArgs.LicenseGlobalId:
				StringBuilderLabelWriter.nhh(builder, StringDecoder.Decode("", 63112), value);
				break;
			case LicManagerArgs.LicenseHashCode:
				StringBuilderLabelWriter.nhh(builder, StringDecoder.Decode("", 61549), value);
				break;
			}
		}

		public void RunLicenseManager(Action<bool> b)
		{
			Process process = null;
			// The manager starts in interactive mode with version, action and VersionGlobalId
			// arguments. The tiw value is captured before launch as the baseline for the callback.
			StringBuilder stringBuilder = StringBuilderFactory2.nml();
			AppendArgument(stringBuilder, LicManagerArgs.ManagerVersion, StringDecoder.Decode("", 63213));
			AppendArgument(stringBuilder, LicManagerArgs.ActionType, StringDecoder.Decode("", 58548));
			AppendArgument(stringBuilder, LicManagerArgs.VersionGlobalId, SingletonHolder0742.rvb(SharedInstanceHolder013.tfw(SharedInstanceHolder012.tfu())));
			process = SharedInstanceHolder050.tiu(true, StringBuilderToString.nhj(stringBuilder));
			SharedInstanceHolder052.tiy(this, process, b, SharedInstanceHolder051.tiw(this));
		}

		public bool IsLicenseActive()
		{
			return SharedInstanceHolder053.tja(SingletonHolder5232.tea(this));
		}

		internal static bool IsNotNull(DataRecord record)
		{
			return record != null;
		}

		public void ActivateOnline(Action<bool> b)
		{
			DataRecord record = SingletonHolder5232.tea(this);
			// When tja rejects the record, the method returns without launching anything and
			// without invoking the callback.
			if (!SharedInstanceHolder053.tja(record))
			{
				return;
			}
			// Here the baseline for the callback is the record's Flags value, whereas
			// RunLicenseManager uses tiw. The manager runs non-interactively with the license Guid
			// as LicenseGlobalId.
			int value = SharedInstanceHolder009.tfo(record);
			Guid guid = SharedInstanceHolder054.tjc(record);
			string text = guid.ToString();
			StringBuilder stringBuilder = StringBuilderFactory2.nml();
			AppendArgument(stringBuilder, LicManagerArgs.ManagerVersion, StringDecoder.Decode("", 60541));
			AppendArgument(stringBuilder, LicManagerArgs.ActionType, StringDecoder.Decode("", 62092));
			AppendArgument(stringBuilder, LicManagerArgs.VersionGlobalId, SingletonHolder0742.rvb(SharedInstanceHolder055.tje(record)));
			AppendArgument(stringBuilder, LicManagerArgs.LicenseGlobalId, text);
			Process process = SharedInstanceHolder050.tiu(false, StringBuilderToString.nhj(stringBuilder));
			SharedInstanceHolder052.tiy(this, process, b, value);
		}

		internal bool IsManagerEnabled()
		{
			try
			{
				// CurrentUser is searched before LocalMachine. The first key that holds the value
				// decides, and LocalMachine is consulted only when CurrentUser yields nothing.
				RegistryKey[] array = new RegistryKey[2]
				{
					Registry.CurrentUser,
					Registry.LocalMachine
				};
				for (int index = 0; index < array.Length; index++)
				{
					using (RegistryKey registryKey = SharedInstanceHolder056.tjg(array[index], registryKeyPath, RegistryKeyPermissionCheck.ReadSubTree))
					{
						object value = ((registryKey != null) ? SharedInstanceHolder057.tji(registryKey, StringDecoder.Decode("", 61058)) : null);
						if (value != null)
						{
							// A parsed value of 1 or more enables the manager, and 0 or a negative
							// value disables it. Any exception, or finding the value in neither
							// hive, gives false.
							SharedInstanceHolder059.tjm(StringProcessor.niz(value, SharedInstanceHolder058.tjk()), NumberStyles.Integer, SharedInstanceHolder058.tjk(), out int result);
							return result >= 1;
						}
					}
				}
			}
			catch (Exception)
			{
			}
			return false;
		}

		[DebuggerHidden]
		public void RefreshLicense()
		{
			try
			{
				// tjo returning true ends the refresh with the cache untouched.
				if (SharedInstanceHolder060.tjo(this))
				{
					return;
				}
				DataRecord record = SingletonHolder5232.tea(this);
				if (record != null)
				{
					// The cached record is replaced by tjq's result, but lastRefresh is not
					// updated. Exceptions are logged and swallowed here, unlike in CurrentLicense.
					cachedLicense = SharedInstanceHolder061.tjq(record);
				}
			}
			catch (Exception e)
			{
				SingletonHolder476.pxe(e, StringDecoder.Decode("", 62869));
			}
		}

		/// <summary>
		/// A null record yields default(T0): false, null for strings and nullable dates, 0,
		/// Guid.Empty or a zero TimeSpan, depending on the selector.
		/// </summary>
		private static T0 GetOrDefault<T0>(DataRecord record, Func<DataRecord, T0> selector)
		{
			if (record != null)
			{
				return selector(record);
			}
			return default(T0);
		}

		internal static bool IsKindFour(DataRecord record)
		{
			return GetOrDefault(record, (DataRecord item) => SharedInstanceHolder066.tka(item) == FieldKind.KindFour);
		}

		internal static bool IsKindThree(DataRecord record)
		{
			return GetOrDefault(record, (DataRecord item) => SharedInstanceHolder066.tka(item) == FieldKind.KindThree);
		}

		internal static bool IsKindOne(DataRecord record)
		{
			return GetOrDefault(record, (DataRecord item) => SharedInstanceHolder066.tka(item) == FieldKind.KindOne);
		}

		internal static bool IsKindTwo(DataRecord record)
		{
			return GetOrDefault(record, (DataRecord item) => SharedInstanceHolder066.tka(item) == FieldKind.KindTwo);
		}

		/// <summary>
		/// True only when the IsActivated accessor is true and the IsOffline accessor is false.
		/// Unlike most helpers here, it does not go through GetOrDefault.
		/// </summary>
		internal static bool IsActivatedOnline(DataRecord record)
		{
			return SharedInstanceHolder007.tfk(record) && !SharedInstanceHolder008.tfm(record);
		}

		internal static bool IsStateOne(DataRecord record)
		{
			return GetOrDefault(record, (DataRecord item) => SharedInstanceHolder067.tkc(item) == ProcessingMode.StateOne);
		}

		internal static bool IsStateTwo(DataRecord record)
		{
			return GetOrDefault(record, (DataRecord item) => SharedInstanceHolder067.tkc(item) == ProcessingMode.StateTwo);
		}

		internal static string GetName(DataRecord record)
		{
			return GetOrDefault(record, (DataRecord item) => SharedInstanceHolder068.tke(item));
		}

		internal static string GetProduct(DataRecord record)
		{
			return GetOrDefault(record, (DataRecord item) => SharedInstanceHolder069.tkg(item));
		}

		internal static string GetDuration(DataRecord record)
		{
			return GetOrDefault(record, delegate(DataRecord item)
			{
				int? value = SharedInstanceHolder017.tge(item);
				// A record whose tge value fails ryt gives an empty string rather than null. Only
				// a null record gives null.
				if (!SingletonHolder1222.ryt(ref value))
				{
					return string.Empty;
				}
				value = SharedInstanceHolder017.tge(item);
				// The value is split by tki and tkm. Each part is formatted with the same format
				// string and tjk provider, then joined with the decoded separator.
				int high = SharedInstanceHolder070.tki(SingletonHolder1232.ryv(ref value));
				string first = SharedInstanceHolder071.tkk(ref high, StringDecoder.Decode("", 60601), SharedInstanceHolder058.tjk());
				string separator = StringDecoder.Decode("", 57652);
				value = SharedInstanceHolder017.tge(item);
				int low = SharedInstanceHolder072.tkm(SingletonHolder1232.ryv(ref value));
				return QuoteWrapper.nmj(first, separator, SharedInstanceHolder071.tkk(ref low, StringDecoder.Decode("", 60601), SharedInstanceHolder058.tjk()));
			});
		}

		internal static string GetValue(DataRecord record)
		{
			return GetOrDefault(record, (DataRecord item) => SharedInstanceHolder073.tko(item));
		}

		internal static int GetSecondsOrMax(DataRecord record)
		{
			return GetOrDefault(record, delegate(DataRecord item)
			{
				TimeSpan? remaining = SharedInstanceHolder074.tkq(item);
				// When tkq yields no value, int.MaxValue is returned in place of a computed count.
				if (!SingletonHolder1352.rzt(ref remaining))
				{
					return int.MaxValue;
				}
				remaining = SharedInstanceHolder074.tkq(item);
				TimeSpan span = SingletonHolder1722.scp(ref remaining);
				return (int)caw.qws(SingletonHolder1332.rzp(ref span));
			});
		}

		internal static int GetSeconds(DataRecord record)
		{
			return GetOrDefault(record, delegate(DataRecord item)
			{
				TimeSpan span = SharedInstanceHolder075.tks(item);
				return (int)caw.qws(SingletonHolder1332.rzp(ref span));
			});
		}

		internal static TimeSpan GetTimeSpan(DataRecord record)
		{
			return GetOrDefault(record, delegate(DataRecord item)
			{
				TimeSpan? value = SharedInstanceHolder076.tku(item);
				// Falls back to a zero TimeSpan when tku yields no value.
				return SharedInstanceHolder077.tkw(ref value, new TimeSpan(0L));
			});
		}

		internal static int GetInt(DataRecord record)
		{
			return GetOrDefault(record, delegate(DataRecord item)
			{
				int? value = SharedInstanceHolder078.tky(item);
				// Falls back to 0 when tky yields no value.
				return SharedInstanceHolder079.tla(ref value, 0);
			});
		}

		internal static bool HasFeatureA(DataRecord record)
		{
			return GetOrDefault(record, (DataRecord item) => SharedInstanceHolder081.tle(SharedInstanceHolder080.tlc(item, FeatureACode)));
		}

		internal static bool HasFeatureB(DataRecord record)
		{
			return GetOrDefault(record, (DataRecord item) => SharedInstanceHolder081.tle(SharedInstanceHolder080.tlc(item, FeatureBCode)));
		}

		internal static int GetSeats(DataRecord record)
		{
			return GetOrDefault(record, (DataRecord item) => asb.oez(item));
		}

		internal static Guid GetGuid(DataRecord record)
		{
			return GetOrDefault(record, (DataRecord item) => SingletonHolder1672.scf(item));
		}

		internal static DateTime? GetActivationDate(DataRecord record)
		{
			return GetOrDefault(record, (DataRecord item) => SharedInstanceHolder082.tlg(item));
		}

		internal static DateTime? GetExpiryDate(DataRecord record)
		{
			return GetOrDefault(record, (DataRecord item) => SharedInstanceHolder083.tli(item));
		}

		internal static int HighWord(int value)
		{
			// Returns bits 16 to 31. For example, 0x00030005 gives 3, and LowWord gives 5 for the
			// same input.
			return (value >> 16) & 0xFFFF;
		}

		internal static int LowWord(int value)
		{
			return value & 0xFFFF;
		}

		/// <summary>
		/// Holds no state of its own. It reads the record and grace value from the LicenseChecker2
		/// passed to each call.
		/// </summary>
		internal sealed class ExpiryChecker
		{
			internal bool IsTrialExpiredCheck(LicenseChecker2 checker, string key, bool force = false)
			{
				// A null record means the check fails. The record is then fetched again through
				// tjs for the tju lookup with the key.
				DataRecord record = SharedInstanceHolder062.tjs(checker);
				if (record == null)
				{
					return false;
				}
				TimeSpan? remaining = SharedInstanceHolder063.tju(SharedInstanceHolder062.tjs(checker), key);
				// An absent remaining value counts as success, as does a positive remaining value.
				// Otherwise the result depends only on whether the grace value from tjw is
				// positive.
				if (!SingletonHolder1352.rzt(ref remaining))
				{
					return true;
				}
				TimeSpan span = SingletonHolder1722.scp(ref remaining);
				if (SharedInstanceHolder014.tfy(ref span) > 0d)
				{
					return true;
				}
				TimeSpan grace = SharedInstanceHolder064.tjw(checker);
				return SharedInstanceHolder014.tfy(ref grace) > 0d;
			}
		}

		/// <summary>
		/// Each member has its own bit (1, 2, 4, 8, 16). AppendArgument writes a different decoded
		/// label for each of them.
		/// </summary>
		private enum LicManagerArgs
		{
			ManagerVersion = 1,
			ActionType = 2,
			VersionGlobalId = 4,
			LicenseHashCode = 8,
			LicenseGlobalId = 16
		}
	}
}
