/*
 * Holds license data and a helper that asks for activations, plus a product license that
 * round-trips to bytes. The four Create methods all end in RequestActivation, which builds a
 * request record, gets a LicenseInfo result and turns its ActivationError into either a DataRecord
 * or a thrown exception. ProductLicense writes ProductCode and then Flags, and reads them back in
 * the same order. SaveToBytes passes the written bytes through a step that takes a
 * ProtectedCredential before returning them.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Reflection.Emit;
using System.Security.Cryptography;
using System.Text;
using ObriNo.Licensing.Core;

namespace SoldeVik.TelroDor.Internal
{
	/// <summary>
	/// Plain property holder; FetchRecords returns arrays of it and it carries no logic of its own.
	/// </summary>
	public sealed class LicenseInfo2
	{
		public string CustomerName { get; set; }

		public string CompanyName { get; set; }

		public FieldKind Expiry { get; set; }

		public int MaxActivations { get; set; }

		public string ActivationKey { get; set; }

		public string HostId { get; set; }

		public bool IsBlocked { get; set; }
	}

	internal static class ActivationHelper
	{
		/// <summary>
		/// Same lookup as FetchRecords with no version and a zero timeout.
		/// </summary>
		public static LicenseInfo2[] LoadRecords(string key)
		{
			return FetchRecords(key, null, 0);
		}

		public static LicenseInfo2[] FetchRecords(string key, string version, int timeout)
		{
			// The lookup goes through CacheStore.Cache, together with the key, version and timeout
			// as given.
			return SingletonHolder0702.rut(CacheStore.Cache, key, version, timeout);
		}

		/// <summary>
		/// Activation-key variants put the key in the first slot and pass null for the license key;
		/// the license-key variants below do the reverse.
		/// </summary>
		public static DataRecord CreateActivation(string activationKey, EntityCollection entities)
		{
			return RequestActivation(activationKey, null, entities, null, 0);
		}

		public static DataRecord CreateActivationForVersion(string activationKey, EntityCollection entities, string version, int timeout)
		{
			return RequestActivation(activationKey, null, entities, version, timeout);
		}

		public static DataRecord CreateTrialLicense(string licenseKey, EntityCollection entities)
		{
			return RequestActivation(null, licenseKey, entities, null, 0);
		}

		public static DataRecord CreateLicenseForVersion(string licenseKey, EntityCollection entities, string version, int timeout)
		{
			return RequestActivation(null, licenseKey, entities, version, timeout);
		}

		/// <summary>
		/// In every shown caller exactly one of activationKey and licenseKey is non-null, and
		/// version is null with timeout 0 unless a ForVersion overload is used.
		/// </summary>
		private static DataRecord RequestActivation(string activationKey, string licenseKey, EntityCollection entities, string version, int timeout)
		{
			IRecord record = SingletonHolder0732.ruz(SingletonHolder0722.rux());
			LicenseInfo info = SingletonHolder0752.rvd(record, activationKey, licenseKey, SingletonHolder0742.rvb(entities), version, timeout);
			// Only ActivationError.OK yields a result; every other value throws with its own error
			// code attached.
			ActivationError error = SingletonHolder0762.rvf(info);
			switch (error)
			{
				case ActivationError.OK:
					return SingletonHolder0782.rvj(entities, SingletonHolder0772.rvh(info));
				case ActivationError.CDKeyNotFound:
					throw SingletonHolder0792.rvl(StringDecoder.Decode("", 59779), ActivationError.CDKeyNotFound);
				case ActivationError.CDKeyOrUserBlocked:
					throw SingletonHolder0792.rvl(StringDecoder.Decode("", 63362), ActivationError.CDKeyOrUserBlocked);
				case ActivationError.MaintenanceExpired:
					throw SingletonHolder0792.rvl(StringDecoder.Decode("", 61280), ActivationError.MaintenanceExpired);
				case ActivationError.ActivationNumberExceeded:
					throw SingletonHolder0792.rvl(StringDecoder.Decode("", 63410), ActivationError.ActivationNumberExceeded);
				case ActivationError.IPBlocked:
					throw SingletonHolder0792.rvl(StringDecoder.Decode("", 57589), ActivationError.IPBlocked);
				case ActivationError.VersionNotFound:
					throw SingletonHolder0792.rvl(StringDecoder.Decode("", 58203), ActivationError.VersionNotFound);
				case ActivationError.ConnectionFailed:
					throw SingletonHolder0792.rvl(StringDecoder.Decode("", 58961), ActivationError.ConnectionFailed);
				// Any code not listed above, for example a value added to the enum later, is
				// reported as ActivationError.Unknown rather than as its actual value.
				default:
					throw SingletonHolder0792.rvl(StringDecoder.Decode("", 62466), ActivationError.Unknown);
			}
		}

		/// <summary>
		/// Readable text for each error case handled in RequestActivation.
		/// </summary>
		private static class ActivationErrorMessages
		{
			public const string ActivationNumberExceededMessage = "Activation number exceeded";
			public const string CdKeyNotFoundMessage = "CDKEY not found";
			public const string CdKeyOrUserBlockedMessage = "CDKEY or User blocked";
			public const string IpBlockedMessage = "IP blocked";
			public const string MaintenanceExpiredMessage = "Maintenance expired";
			public const string UnknownErrorMessage = "Unknown error";
			public const string VersionNotFoundMessage = "Version not found";
			public const string ConnectionErrorMessage = "Connection error";
		}
	}

	internal class ProductLicense
	{
		public string ProductCode { get; set; }

		public int Flags { get; set; }

		/// <summary>
		/// Yields the parsed state only when both checks succeed; if either fails, including when
		/// the first check rejects ProductCode, the result is 0.
		/// </summary>
		public int ActivationState
		{
			get
			{
				int state = 0;
				if (SingletonHolder0812.rvp(ProductCode, StringDecoder.Decode("", 63028)) && SingletonHolder0822.rvr(ProductCode, ref state))
				{
					return state;
				}
				return 0;
			}
		}

		public ProductLicense()
		{
		}

		/// <summary>
		/// Flags default to the value from SingletonHolder0832.rvt.
		/// </summary>
		public ProductLicense(string productCode) : this(productCode, SingletonHolder0832.rvt())
		{
		}

		public ProductLicense(string productCode, int flags)
		{
			ProductCode = productCode;
			Flags = flags;
		}

		/// <summary>
		/// Reading goes through DeserializeFields, so the bytes must have been written by the
		/// matching SerializeFields.
		/// </summary>
		public void LoadFromBytes(byte[] data)
		{
			using (MemoryStream stream = ByteUtil.ToStream(data))
			{
				using (BinaryReader reader = SingletonHolder0842.rvv(stream, EncodingProvider.nkx()))
				{
					DeserializeFields(reader);
				}
			}
		}

		public byte[] SaveToBytes(ProtectedCredential credential)
		{
			using (MemoryStream stream = SingletonHolder0882.rwd())
			{
				// The writer's using block ends before the stream content is taken, so disposing
				// the writer flushes all written fields first.
				using (BinaryWriter writer = SingletonHolder0892.rwf(stream, EncodingProvider.nkx()))
				{
					SerializeFields(writer);
				}
				return SingletonHolder0922.rwl(credential, SingletonHolder0912.rwj(stream));
			}
		}

		/// <summary>
		/// Overrides must keep writes and reads in the same order as DeserializeFields, or loaded
		/// fields will be misaligned.
		/// </summary>
		protected internal virtual void SerializeFields(BinaryWriter writer)
		{
			SingletonHolder0622.rud(writer, ProductCode);
			SingletonHolder0942.rwp(writer, Flags);
		}

		protected internal virtual void DeserializeFields(BinaryReader reader)
		{
			ProductCode = SingletonHolder0662.rul(reader);
			Flags = SingletonHolder0952.rwr(reader);
		}
	}
}
