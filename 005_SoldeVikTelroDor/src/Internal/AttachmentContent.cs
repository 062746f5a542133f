/*
 * Copies an ArcGIS attachment's ID, name, content type, data stream and size once at construction,
 * so they can be read later without the attachment. SaveToFile writes the held stream to disk and
 * rewinds it, and Dispose releases that stream.
 */
using System;
using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    public sealed class AttachmentContent : IDisposable
    {
        private readonly long attachmentId;
        private string name;
        private readonly string contentType;
        private readonly MemoryStream data;
        private readonly long size;

        internal AttachmentContent(ArcGIS.Core.Data.Attachment attachment)
        {
            attachmentId = attachment.GetAttachmentID();
            Name = attachment.GetName();
            contentType = attachment.GetContentType();
            // The stream returned here is kept for the object's lifetime and owned by it, so
            // Dispose closes it and Data must not be used afterwards.
            data = attachment.GetData();
            size = attachment.GetDataSize();
        }

        public long ObjectId
        {
            get
            {
                return attachmentId;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public string ContentType
        {
            get
            {
                return contentType;
            }
        }

        public MemoryStream Data
        {
            get
            {
                return data;
            }
        }

        public long Size
        {
            get
            {
                return size;
            }
        }

        /// <summary>
        ///     Gets the attachment data and writes it to a file.
        /// </summary>
        /// <param name="fileName">
        ///     The location on the local system to write the attachment data to.
        /// </param>
        public void SaveToFile(string fileName)
        {
            // FileMode.Create replaces any existing file at fileName rather than appending to it.
            MemoryStream memoryStream = Data;
            using FileStream fileStream = new FileStream(fileName, FileMode.Create);
            // CopyTo reads from the stream's current position onward, so the whole attachment is
            // written only when Position starts at 0.
            memoryStream.CopyTo(fileStream);
            // Rewinding lets a later SaveToFile call, or any other reader of Data, see the full
            // content again.
            memoryStream.Position = 0L;
            fileStream.Flush();
        }

        public void Dispose()
        {
            Data.Dispose();
        }
    }
}
