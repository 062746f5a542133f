/*
 * Gives one shared product identity, created on first access, that exposes license info and a
 * product Guid through read-only properties.
 */
using System;
using System.Diagnostics;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed class ProductIdentity
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private static ProductIdentity instance;

		/// <summary>
		/// The product Guid as text, fixed at compile time; ProductId is held in its own field.
		/// </summary>
		public const string ProductGuidText = "4f096f62-91c7-48e0-b05c-a95aeddc64ea";

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly PackedSource licenseInfo;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte[] data;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Guid productId;

		internal static ProductIdentity Instance
		{
			get
			{
				// The first read creates the instance, and every later read returns that same
				// object.
				return instance ?? (instance = new ProductIdentity());
			}
		}

		internal PackedSource LicenseInfo
		{
			get
			{
				return licenseInfo;
			}
		}

		internal Guid ProductId
		{
			get
			{
				return productId;
			}
		}
	}
}
