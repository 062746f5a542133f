/*
 * Takes a snapshot of a file's metadata from one path. The constructor runs each helper once and
 * stores the results in readonly fields, and the plain properties just return those fields, so
 * later changes to the file are not picked up. SizeAsString works out a whole-kilobyte figure from
 * the stored size.
 */
namespace SoldeVik.TelroDor.Internal
{
    using System;

public sealed class FileDetails
    {
        private readonly string _name;

        private readonly string _location;

        private readonly string _path;

        private readonly DateTime _dateCreated;

        private readonly DateTime _dateAccessed;

        private readonly DateTime _dateModified;

        private readonly long _size;

        public FileDetails(string path)
        {
        _path = path;
        _name = InstanceHolder4649.dexh(path);
        _location = InstanceHolder0529.crni(path);
        _dateCreated = SingletonHolder2792.eloh(path);
        _dateAccessed = SingletonHolder2802.eloj(path);
        _dateModified = SingletonHolder2812.elol(path);
        // The size comes from two steps: one helper's result on the path is passed to a second,
        // and the long it returns is kept as the byte count.
        _size = SingletonHolder2832.elop(SingletonHolder2822.elon(path));
        }

        public string Name
        {
        get { return _name; }
        }

        public string Location
        {
        get { return _location; }
        }

        public string Path
        {
        get { return _path; }
        }

        public DateTime DateCreated
        {
        get { return _dateCreated; }
        }

        public DateTime DateAccessed
        {
        get { return _dateAccessed; }
        }

        public DateTime DateModified
        {
        get { return _dateModified; }
        }

        public long Size
        {
        get { return _size; }
        }

        public string SizeAsString
        {
        get
        {
        // Integer division drops the remainder, so 1536 bytes gives 1 and any size under 1024
        // gives 0.
        long kilobytes = Size / 1024;
        return SingletonHolder3315.cofi(StringResourceDecoder.Decrypt("", 58571), (object)kilobytes);
        }
        }
    }
}
