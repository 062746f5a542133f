/*
 * Holds a credential's text and bytes and routes encryption, decryption, expiry and display-name
 * lookups through shared context and cache objects, keyed by values derived from this instance.
 * Decrypt and DecodeText build the same reader from the encrypted data and differ only in how many
 * bytes they read and whether those bytes are turned into text.
 */
using System;
using System.Text;
namespace SoldeVik.TelroDor.Internal
{
	 internal class ProtectedCredential
	 {
		  public string Text { get; private set; }
		  public byte[] Bytes { get; private set; }
		  public ProtectedCredential(string text, byte[] bytes)
		  {
				this.Text = text;
				this.Bytes = bytes;
		  }

		  public System.DateTime? ExpiresAt
		  {
				get
				{
					 System.DateTime? value = default(System.DateTime?);
					 try
					 {
						  // Any exception from the cache lookup or conversion is swallowed and
						  // reported as no expiry, so callers cannot tell a failure from a missing
						  // date.
						  value = new System.DateTime?(SingletonHolder2202.sgi(CacheStore.Cache, SingletonHolder2052.sfe(this)));
					 }
					 catch
					 {
						  value = null;
					 }
					 return value;
				}
		  }

		  public string DisplayName
		  {
				get
				{
					 return StringBuilderToString.nhj(SingletonHolder2212.sgk(this));
				}
		  }

		  internal byte[] Encrypt(byte[] data)
		  {
				return SingletonHolder2222.sgm(CipherContext.Context, SingletonHolder2042.sfc(this), data, SingletonHolder2052.sfe(this));
		  }

		  public byte[] Decrypt(byte[] data)
		  {
				IValueReader reader = SingletonHolder2232.sgo(CipherContext.Context, SingletonHolder2042.sfc(this), data, SingletonHolder2052.sfe(this));
				return SingletonHolder2252.sgs(reader, SingletonHolder2242.sgq(reader));
		  }

		  public string DecodeText(byte[] data)
		  {
				IValueReader reader = SingletonHolder2232.sgo(CipherContext.Context, SingletonHolder2042.sfc(this), data, SingletonHolder2052.sfe(this));
				// Reads a four-byte length prefix, then exactly that many bytes, and decodes them
				// to a string with the provider's encoding.
				byte[] array = SingletonHolder2252.sgs(reader, 4);
				int length = SingletonHolder2262.sgu(array, 0);
				array = SingletonHolder2252.sgs(reader, length);
				return SingletonHolder2272.sgw(EncodingProvider.nkx(), array);
		  }

		  public static ProtectedCredential Instance
		  {
				get
				{
					 // Returns the static field as it is; the getter creates nothing, so the value
					 // stays null until the field is assigned.
					 ProtectedCredential result = instance;
					 return result;
				}
		  }

		  private static ProtectedCredential instance;
	 }
}
