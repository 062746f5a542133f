/*
 * Licence data and error types: NamedValue extends ProductLicense with a label and optional
 * content written after the base fields, ActivationFailure and InternalFault are exceptions, and
 * LicenseInfo pairs an activation error code with key bytes.
 */
using System;
using System.IO;
using ObriNo.Licensing.Core;


namespace SoldeVik.TelroDor.Internal
{
    internal sealed class NamedValue : ProductLicense
    {
        public string Label { get; set; }
        public string Content { get; set; }
        public NamedValue()
        {
        }
        public NamedValue(string message, string label) : base(message)
        {
            this.Label = label;
        }
        public NamedValue(string message, int id, string label) : base(message, id)
        {
            this.Label = label;
        }
        protected internal override void SerializeFields(BinaryWriter writer)
        {
            // Reading mirrors this order: base fields, Label, then Content only when Flags is above
            // zero, so both methods must change together. BinaryWriter.Write throws on a null
            // string, so Label, and Content when Flags is positive, must be set first.
            base.SerializeFields(writer);
            writer.Write(this.Label);
            bool hasContent = this.Flags > 0;
            if (hasContent)
            {
                writer.Write(this.Content);
            }
        }
        protected internal override void DeserializeFields(BinaryReader reader)
        {
            base.DeserializeFields(reader);
            this.Label = reader.ReadString();
            // Flags is restored by the base read above, so this check matches the one used when
            // writing.
            bool hasContent = this.Flags > 0;
            if (hasContent)
            {
                this.Content = reader.ReadString();
            }
        }
    }
}

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class ActivationFailure : System.Exception
    {
        public ObriNo.Licensing.Core.ActivationError ActivationFailureError { get; private set; }
        internal ActivationFailure(string message, ObriNo.Licensing.Core.ActivationError error) : base(message)
        {
            this.ActivationFailureError = error;
        }
        /// <summary>
        /// The error's ToString text becomes the exception message.
        /// </summary>
        public ActivationFailure(ObriNo.Licensing.Core.ActivationError error) : this(error.ToString(), error)
        {
        }
    }
}

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class InternalFault : System.Exception
    {
        public InternalFault()
        {
        }
    }
}

namespace SoldeVik.TelroDor.Internal
{
    public sealed class LicenseInfo
    {
        public ObriNo.Licensing.Core.ActivationError ActivationErrorCode { get; set; }
        public byte[] KeyBytes { get; set; }
        public LicenseInfo()
        {
        }
    }
}
