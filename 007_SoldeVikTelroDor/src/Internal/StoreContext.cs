using System;

namespace SoldeVik.TelroDor.Internal;

internal static class StoreContext
{
	public static ActivationContext Handle;

	static StoreContext()
	{
		ErrorReporter.eew(StringDecryptor.DecryptString("", 62452));
		CallResult session = SessionFactory.ecs();
		ErrorReporter.eew(StringDecryptor.DecryptString("", 60772));
		Handle = ConnectionFactory.ecu(session);
		ErrorReporter.eew(StringDecryptor.DecryptString("", 60805));
	}

	public static bool IsFresh(string uuid, TimeSpan timeout)
	{
		try
		{
			string lid = SessionStore.ema(Handle, uuid);
			if (TableNameValidator.IsNullOrEmpty(lid))
			{
				return true;
			}
			return ExpiryChecker.els(DateMath.Difference(Clock.Now(), KeyEncoder.eme(TextBytes.emc(lid))), timeout);
		}
		catch
		{
			return false;
		}
	}

	public static void SaveEntry(string uuid)
	{
		try
		{
			DateTime now = Clock.Now();
			long ticks = TimeReader.emg(ref now);
			CacheWriter.emk(Handle, uuid, TickEncoder.emi(ref ticks));
		}
		catch
		{
		}
	}
}
