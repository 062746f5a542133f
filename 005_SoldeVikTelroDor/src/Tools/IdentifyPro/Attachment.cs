/*
 * Wraps one geodatabase attachment read through ArcGIS.Core.Data, copying its ID, name, content
 * type, size and data stream at construction so they can be read later without the source object.
 * The held MemoryStream is owned by this instance: SaveToFile writes it to disk and rewinds it,
 * and Dispose releases it, after which Data can no longer be read.
 */
using System;
using System.IO;

namespace SoldeVik.TelroDor.Tools.IdentifyPro
{
    public class Attachment : IDisposable
    {
        private readonly long id;
        private string name;
        private readonly string contentType;
        private readonly MemoryStream data;
        private readonly long size;

        internal Attachment(ArcGIS.Core.Data.Attachment atch)
        {
            this.id = atch.GetAttachmentID();
            this.Name = atch.GetName();
            this.contentType = atch.GetContentType();
            this.data = atch.GetData();
            this.size = atch.GetDataSize();
        }
        public long ID
        {
            get
            {
                return this.id;
            }
        }
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }
        public string ContentType
        {
            get
            {
                return this.contentType;
            }
        }
        public MemoryStream Data
        {
            get
            {
                return this.data;
            }
        }
        public long Size
        {
            get
            {
                return this.size;
            }
        }
        public void SaveToFile(string filePath)
        {
            MemoryStream memoryStream = this.Data;
            // FileMode.Create replaces any existing file at filePath.
            using (System.IO.FileStream fileStream = File.Open(filePath, FileMode.Create))
            {
                // CopyTo reads from the stream's current position to its end. The position is then
                // reset to 0 so that a later save or read of Data starts at the beginning again.
                memoryStream.CopyTo(fileStream);
                memoryStream.Position = 0L;
                fileStream.Flush();
            }
        }
        public void Dispose()
        {
            this.Data.Dispose();
        }
    }
}
