using System;
using System.Linq;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal {
	internal static class SessionRegistry {
		private const string SessionsKey = "Software\\Obrino\\Sessions";

		private static object SyncRoot = SyncRootFactory.erg();

		public static class ResourceStrings {
			public static readonly string ValueFirst;
			public static readonly string ValueSecond;
			public static readonly string ValueThird;
			public static readonly string ValueFourth;
			static ResourceStrings() {
				ValueFirst = StringDecryptor.DecryptString("", 62583);
				ValueSecond = StringDecryptor.DecryptString("", 61617);
				ValueThird = StringDecryptor.DecryptString("", 60796);
				ValueFourth = StringDecryptor.DecryptString("", 60871);
			}
		}

		public static bool TrySaveSession(string sessionName, ResourceSession session, string category, string label, string identifier, string path, bool force = false) {
			SessionLogger.eqa(StringDecryptor.DecryptString("", 60880), sessionName, path, force);
			try {
				object syncRoot = SyncRoot;
				bool lockTaken = false;
				try {
					MonitorLocker.eqc(syncRoot, ref lockTaken);
					DateTime lastSaved = KeyBuilder.eqe(label, path);
					bool isDue = ValueComparer.eqg(Clock.Now(), lastSaved) | force;
					if (!isDue) {
						return false;
					}
					double elapsed = 0d;
					bool hasSession = session != null;
					if (hasSession) {
						try {
							DateTime sessionTime = TimeQuery.Shift(Clock.Now(), ValueConverter2.eqi(session));
							sessionTime = TimeAdjuster.Adjust(ref sessionTime);
							elapsed = DoubleReader.Read(ref sessionTime);
						}
						catch {
						}
					}
					int saved = SaveExecutor.eqm(StoreContext.Handle, sessionName, session != null ? ObjectCopier.Copy(session) : null, category, label, identifier, path, elapsed);
					if (saved > 0) {
						DateTime now = Clock.Now();
						ResultRecorder.eqq(label, path, ResultBuilder.eqo(ref now, saved));
					}
					return true;
				}
				finally {
					if (lockTaken) {
						MonitorExiter.eqs(syncRoot);
					}
				}
			}
			catch {
			}
			return false;
		}

		public static Task<bool> SaveSessionAsync(string sessionName, ResourceSession session, string category, string label, string identifier, string path, bool force = false) {
			SessionLogger.eqa(StringDecryptor.DecryptString("", 58448), sessionName, path, force);
			return Task.Run(() => SessionSaver.erm(sessionName, session, category, label, identifier, path, force));
		}

		internal static string BuildSessionKey(string label, string path) {
			byte[] hash = HashComputer.GetBytes(HostInfo.edq(), HashInput.Compute(label, path));
			byte[] data = Decryptor.era(KeyProvider.eqy(), hash);
			return StringJoiner.erc(string.Empty, data.Select(b => CharFormatter.erk(ref b, StringDecryptor.DecryptString("", 62935))));
		}

		public static DateTime GetSessionTime(string label, string path) {
			DateTime now = Clock.Now();
			long ticks = TimeReader.emg(ref now);
			string fallback = TickEncoder.emi(ref ticks);
			string stored = SessionStore.ema(StoreContext.Handle, PathFormatter.ere(label, path));
			return KeyEncoder.eme(TextBytes.emc(stored ?? fallback));
		}

		internal static void StoreSessionTime(string label, string path, DateTime time) {
			KeyBuilder.eqe(label, path);
			long ticks = TimeReader.emg(ref time);
			CacheWriter.emk(StoreContext.Handle, PathFormatter.ere(label, path), TickEncoder.emi(ref ticks));
		}

		internal static void LogSession(string message, string sessionName, string path, bool force) {
		}
	}
}
