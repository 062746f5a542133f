using System;

namespace SoldeVik.TelroDor.Internal;

internal static class CacheAccess
{
	public static IBinarySerializer Serializer;

	static CacheAccess()
	{
		StaticInstanceHolder090.cqco(StringResourceDecoder.Decrypt("", 58396));
		IStorageProvider provider = StaticInstanceHolder062.cqak();
		StaticInstanceHolder090.cqco(StringResourceDecoder.Decrypt("", 59738));
		Serializer = StaticInstanceHolder063.cqam(provider);
		StaticInstanceHolder090.cqco(StringResourceDecoder.Decrypt("", 59800));
	}

	public static bool IsFresh(string key, TimeSpan maxAge)
	{
		try
		{
			string obj = StaticInstanceHolder178.cqji(Serializer, key);
			if (Slot260.cpca(obj))
			{
				return true;
			}
			return StaticInstanceHolder175.cqjc(StaticInstanceHolder164.cqig(SingletonHolder2335.cnxt(), StaticInstanceHolder180.cqjm(StaticInstanceHolder179.cqjk(obj))), maxAge);
		}
		catch
		{
			return false;
		}
	}

	public static void Touch(string key)
	{
		try
		{
			IBinarySerializer obj = Serializer;
			string path = key;
			DateTime now = SingletonHolder2335.cnxt();
			long value = StaticInstanceHolder181.cqjo(ref now);
			StaticInstanceHolder182.cqjq(obj, path, SingletonHolder2355.cnxx(ref value));
		}
		catch
		{
		}
	}
}
