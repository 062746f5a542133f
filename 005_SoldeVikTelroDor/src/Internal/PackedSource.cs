using System.Collections.Generic;
using System.Diagnostics;

namespace SoldeVik.TelroDor.Internal;

internal sealed class PackedSource : ProductLicense
{
	public byte[] Payload { get; private set; }

	public PackedSource(string name, byte[] content, byte[] payload) : base(name, content)
	{
		StaticInstanceHolder188.cqkc(this, payload);
	}

	public HandleLease Lease
	{
		get
		{
			HandleLease result = StaticInstanceHolder191.cqki(StaticInstanceHolder190.cqkg(CacheAccess.Serializer, StaticInstanceHolder189.cqke(this)));
			StaticInstanceHolder194.cqko(StaticInstanceHolder100.cqdi(result), StaticInstanceHolder192.cqkk(this), StaticInstanceHolder193.cqkm(this));
			return result;
		}
	}

	public IEnumerable<DataConnection> Entries
	{
		get
		{
			StaticInstanceHolder090.cqco(StringResourceDecoder.Decrypt("", 59267));
			IServiceHost host = StaticInstanceHolder201.cqlc(CacheAccess.Serializer, StaticInstanceHolder193.cqkm(this));
			StaticInstanceHolder090.cqco(StringResourceDecoder.Decrypt("", 61419));
			int index = 0;
			ILicenseService service = StaticInstanceHolder202.cqle(host);
			while (service != null)
			{
				StaticInstanceHolder090.cqco(StringResourceDecoder.Decrypt("", 60409));
				DataConnection connection = StaticInstanceHolder197.cqku(service, this, ChoiceKind.Secondary);
				StaticInstanceHolder090.cqco(StringResourceDecoder.Decrypt("", 62988));
				StaticInstanceHolder199.cqky(connection, StaticInstanceHolder192.cqkk(this), StaticInstanceHolder193.cqkm(this), StaticInstanceHolder198.cqkw(this));
				StaticInstanceHolder090.cqco(StringResourceDecoder.Decrypt("", 61382));
				if (StaticInstanceHolder204.cqli(StaticInstanceHolder203.cqlg(connection)))
				{
					StaticInstanceHolder090.cqco(StringResourceDecoder.Decrypt("", 61451));
					StaticInstanceHolder205.cqlk(connection, index++ == 0 ? ChoiceKind.Primary : ChoiceKind.Secondary);
					yield return connection;
				}
				service = StaticInstanceHolder202.cqle(host);
			}
			StaticInstanceHolder090.cqco(StringResourceDecoder.Decrypt("", 60737));
		}
	}

	[DebuggerHidden]
	public DataConnection Open(byte[] data)
	{
		DataConnection result;
		try
		{
			ILicenseService service = StaticInstanceHolder196.cqks(CacheAccess.Serializer, data);
			DataConnection connection = StaticInstanceHolder197.cqku(service, this, ChoiceKind.Secondary);
			StaticInstanceHolder199.cqky(connection, StaticInstanceHolder192.cqkk(this), StaticInstanceHolder193.cqkm(this), StaticInstanceHolder198.cqkw(this));
			result = connection;
		}
		catch
		{
			result = null;
		}
		return result;
	}
}
