/*
 * Holds a license key string and a byte payload, both set through helpers in the constructor, and
 * derives an expiry date and an app name from them; Encrypt, Decrypt and DecryptToString each pass
 * DefaultKeyStore.DefaultKey and two values taken from this instance to shared helpers.
 */
namespace SoldeVik.TelroDor.Internal
{
	public class ProductLicense
	{
		/// <summary>
		/// Hidden from debugger variable views, as is the data field below.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string licenseKey;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private byte[] licenseData;

		private static SoldeVik.TelroDor.Internal.ProductLicense current;

		public string LicenseKey
		{
			get
			{
				return licenseKey;
			}
			private set
			{
				licenseKey = value;
			}
		}

		public byte[] LicenseData
		{
			get
			{
				return licenseData;
			}
			private set
			{
				licenseData = value;
			}
		}

		public ProductLicense(string key, byte[] data)
		{
			StaticInstanceHolder208.cqlq(this, key);
			StaticInstanceHolder209.cqls(this, data);
		}

		public System.Nullable<System.DateTime> ExpiryDate
		{
			get
			{
				try
				{
					// Any exception while reading the date yields null instead of propagating.
					return StaticInstanceHolder210.cqlu(CacheAccess.atal, StaticInstanceHolder193.cqkm(this));
				}
				catch
				{
					return null;
				}
			}
		}

		public string AppName
		{
			get
			{
				return SingletonHolder1745.ToText(StaticInstanceHolder211.cqlw(this));
			}
		}

		internal byte[] Encrypt(byte[] data)
		{
			return StaticInstanceHolder212.cqly(DefaultKeyStore.DefaultKey, StaticInstanceHolder192.cqkk(this), data, StaticInstanceHolder193.cqkm(this));
		}

		public byte[] Decrypt(byte[] data)
		{
			IByteReader reader = StaticInstanceHolder213.cqma(DefaultKeyStore.DefaultKey, StaticInstanceHolder192.cqkk(this), data, StaticInstanceHolder193.cqkm(this));
			// The number of bytes to read comes from the reader itself, through cqmc.
			return StaticInstanceHolder215.cqme(reader, StaticInstanceHolder214.cqmc(reader));
		}

		public string DecryptToString(byte[] data)
		{
			IByteReader reader = StaticInstanceHolder213.cqma(DefaultKeyStore.DefaultKey, StaticInstanceHolder192.cqkk(this), data, StaticInstanceHolder193.cqkm(this));
			// The first four bytes are read as an int length prefix, then exactly that many bytes
			// are read and converted to text.
			byte[] buffer = StaticInstanceHolder215.cqme(reader, 4);
			int length = StaticInstanceHolder216.cqmg(buffer, 0);
			buffer = StaticInstanceHolder215.cqme(reader, length);
			return StaticInstanceHolder217.cqmi(StaticInstanceHolder074.cqbi(), buffer);
		}

		public static SoldeVik.TelroDor.Internal.ProductLicense Current
		{
			get
			{
				return current;
			}
		}
	}
}
