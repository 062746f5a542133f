/*
 * The licence data behind a License: the licence record that the licence service reads
 * (Licensing.ILicenseData), under the member names License calls.
 */
using System;
using Licensing;

namespace ObriNo.Licensing.Core
{
    internal sealed class _License : IDisposable
    {
        private ILicenseData data;

        internal _License(ILicenseData data)
        {
            this.data = data;
        }

        internal ILicenseData Data => this.data;

        public Guid GlobalId => this.data.GetIdentifier();

        public object this[int id] => this.data.Load(id);

        public void Open(string appName, byte[] publicKey, IDataStorage scheme) => this.data.Store(appName, publicKey, scheme);

        public byte[] Encode(byte[] data) => this.data.Transform(data);

        public byte[] Serialize() => this.data.GetBytes();

        public bool Verify() => this.data.Verify();

        public object _GetComponentUsage(string component) => this.data.Lookup(component);

        public void Dispose()
        {
            this.data = null;
        }
    }
}
