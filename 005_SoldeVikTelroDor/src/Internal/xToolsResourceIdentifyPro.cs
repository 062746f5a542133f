/*
 * Holds the data types of the licensing layer: a named record that writes and reads a key and an
 * optional value through BinaryWriter and BinaryReader, two activation exceptions, a result
 * pairing an activation status with raw bytes, and a plain bag of license details.
 * StringPairRecord lets its base class handle the shared fields and adds its own after them, so
 * its write and read overrides must stay in step field for field. The other types only hold values
 * that callers set.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class StringPairRecord : LicenseRecord
    {
        /// <summary>
        /// Hiding the backing fields keeps the debugger from showing each value twice, since the
        /// Key and Value properties still appear.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string keyText;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string valueText;

        public string Key
        {
            get => keyText;
            set => keyText = value;
        }

        public string Value
        {
            get => valueText;
            set => valueText = value;
        }

        public StringPairRecord()
        {
        }

        /// <summary>
        /// Value is not set here, so it stays null until it is assigned or read from a stream.
        /// </summary>
        public StringPairRecord(String name, string key) : base(name)
        {
            Key = key;
        }

        public StringPairRecord(String name, Int32 version, string key) : base(name, version)
        {
            Key = key;
        }

        /// <summary>
        /// The layout is base fields, then Key, then Value only when Version is above zero, so a
        /// Version 0 record holds just the key. ReadFields must mirror this order, or every later
        /// field is read from the wrong place.
        /// </summary>
        protected internal override void WriteFields(BinaryWriter writer)
        {
            base.WriteFields(writer);
            writer.Write(Key);
            // BinaryWriter.Write(string) throws on null, so Key must always be set, and Value must
            // be set too whenever Version is above zero.
            bool hasValue = Version > 0;
            if (hasValue)
            {
                writer.Write(Value);
            }
        }

        protected internal override void ReadFields(BinaryReader reader)
        {
            base.ReadFields(reader);
            Key = reader.ReadString();
            // Version is checked after base.ReadFields has run, so it sees whatever that call
            // left. With Version 0, Value is not read and keeps its earlier contents.
            bool hasValue = Version > 0;
            if (hasValue)
            {
                Value = reader.ReadString();
            }
        }
    }

    internal sealed class ActivationErrorException : Exception
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        ObriNo.Licensing.Core.ActivationError activationError;

        public ObriNo.Licensing.Core.ActivationError Error
        {
            get => activationError;

            private set => activationError = value;
        }

        internal ActivationErrorException(string message, ObriNo.Licensing.Core.ActivationError error) : base(message)
        {
            Error = error;
        }

        /// <summary>
        /// The message is the error's ToString text, so a catcher gets both readable text and the
        /// Error value.
        /// </summary>
        public ActivationErrorException(ObriNo.Licensing.Core.ActivationError error) : this(error.ToString(), error)
        {
        }
    }

    /// <summary>
    /// Carries no message of its own and no error code, so a catcher learns only that activation
    /// failed.
    /// </summary>
    internal sealed class ActivationFailedException : Exception
    { public ActivationFailedException() { } }

    /// <summary>
    /// Status and Payload are set independently, and nothing here ties a given Status to a non-null
    /// Payload.
    /// </summary>
    public sealed class ActivationResult
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ObriNo.Licensing.Core.ActivationError status;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Byte[] payload;

        public ObriNo.Licensing.Core.ActivationError Status
        {
            get => status;
            set => status = value;
        }

        public Byte[] Payload
        {
            get => payload;
            set => payload = value;
        }
    }

    /// <summary>
    /// Every member is plain storage with no checks: Seats may be zero or negative, and any string
    /// may be null.
    /// </summary>
    public sealed class LicenseInfo
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string productName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string licenseKey;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private LevelKind options;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int seats;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string machineId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string signature;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isTrial;

        public string ProductName
        {
            get => productName;
            set => productName = value;
        }

        public string LicenseKey
        {
            get => licenseKey;
            set => licenseKey = value;
        }

        public LevelKind Options
        {
            get => options;
            set => options = value;
        }

        public int Seats
        {
            get => seats;
            set => seats = value;
        }

        public string MachineId
        {
            get => machineId;
            set => machineId = value;
        }

        public string Signature
        {
            get => signature;
            set => signature = value;
        }

        public bool IsTrial
        {
            get => isTrial;
            set => isTrial = value;
        }
    }
}
