/*
 * Defines the licensing contracts and helpers: a service that decodes byte data, registers and
 * queries activations and reads storage, licence data objects and the storage they write to, a
 * registry session store, a big-number type and three state enums. Data flows from
 * ILicenseService.Request to an ILicenseProvider, whose GetData yields ILicenseData; ReadStorage
 * yields the IDataStorage that ILicenseData.Store writes into. Each interface member is tagged
 * with a KeyId number.
 */
namespace Licensing
{
    using System;
    using System.Security.Cryptography;

    internal static class RandomHelper
    {
        /// <summary>
        /// One shared System.Random for the process; Random is not thread-safe, so concurrent
        /// callers need outside locking.
        /// </summary>
        private static Random random;
    }

    internal static class SessionStore
    {
        /// <summary>
        /// Private static object, so only SessionStore code can lock on it.
        /// </summary>
        private static object syncRoot;
        /// <summary>
        /// Relative registry path that names no hive, so the root key is chosen where the path is
        /// opened.
        /// </summary>
        private const string SessionsKeyPath = @"Software\Obrino\Sessions";

        public static class SessionValueNames
        {
            /// <summary>
            /// Four value names, readonly so they cannot be reassigned once the type initializer
            /// has run.
            /// </summary>
            public static readonly string First;
            public static readonly string Second;
            public static readonly string Third;
            public static readonly string Fourth;
        }

        /// <summary>
        /// One session entry: its key, its licence, four string values and a validity flag.
        /// </summary>
        private sealed class SessionRecord
        {
            public string Key;
            public ILicenseData License;
            public string Value1;
            public string Value2;
            public string Value3;
            public string Value4;
            public bool IsValid;
        }
    }

    internal sealed class BigNumber
    {
        /// <summary>
        /// The data array is private, so outside code sees the count of words in use only through
        /// the public DataLength field.
        /// </summary>
        private const int MaxLength = 70;
        public static readonly int[] Table;
        private uint[] data;
        public int DataLength;
    }

    /// <summary>
    /// Numbering starts at 1, so default(Phase), which is 0, matches no member; a result from
    /// ReadState may need a check before it is treated as a named phase.
    /// </summary>
    public enum Phase
    {
        First = 1,
        Second = 2,
        Third = 3,
        Fourth = 4,
        Fifth = 5,
        Sixth = 6
    }

    /// <summary>
    /// Level and Mode both start at zero, so their default value is First.
    /// </summary>
    public enum Level
    {
        First = 0,
        Second = 1,
        Third = 2
    }

    public enum Mode
    {
        First = 0,
        Second = 1,
        Third = 2,
        Fourth = 3
    }

    /// <summary>
    /// Storage that licence data writes named byte blocks into, with indexed reads that return a
    /// Phase state or a raw object.
    /// </summary>
    public interface IDataStorage
    {
        [KeyId(0)]
        bool HasEntry();
        [KeyId(1)]
        void WriteData(string name, byte[] data);
        [KeyId(2)]
        Phase ReadState(int index);
        [KeyId(3)]
        object ReadValue(int index);
    }

    /// <summary>
    /// Matches compares two licence data instances; GetIdentifier returns a Guid, and ParseKind
    /// maps a string to a Level.
    /// </summary>
    public interface ILicenseData
    {
        [KeyId(0)]
        bool IsValid();
        [KeyId(1)]
        void Store(string name, byte[] data, IDataStorage storage);
        [KeyId(2)]
        object Load(int index);
        [KeyId(3)]
        byte[] Transform(byte[] data);
        [KeyId(4)]
        byte[] GetBytes();
        [KeyId(5)]
        bool Verify();
        [KeyId(6)]
        bool Matches(ILicenseData other);
        [KeyId(7)]
        Guid GetIdentifier();
        [KeyId(8)]
        Level ParseKind(string value);
        [KeyId(9)]
        Mode GetMode();
        [KeyId(9)]
        object Lookup(string key);
    }

    public interface ILicenseProvider
    {
        [KeyId(0)]
        ILicenseData GetData();
    }

    /// <summary>
    /// Pairs an int with a string; ILicenseService.Decode returns one of these.
    /// </summary>
    public class DecodedData
    {
        private int code;
        private string text;
    }

    /// <summary>
    /// KeyId numbers run from 0 to 15 in declaration order.
    /// </summary>
    public interface ILicenseService
    {
        [KeyId(0)]
        DateTime GetExpiry(byte[] data);
        [KeyId(1)]
        ILicenseProvider Request(byte[] data);
        [KeyId(2)]
        void Apply(byte[] data, ILicenseData license, Mode mode);
        [KeyId(3)]
        void Save(byte[] data, ILicenseData license);
        [KeyId(4)]
        int GetCount();
        [KeyId(5)]
        byte[] ReadBlock(string name, int index);
        [KeyId(6)]
        DecodedData Decode(byte[] data);
        [KeyId(7)]
        int Register(string code, ILicenseData license, string text1, string text2, string text3, string text4, double number);
        [KeyId(8)]
        ActivationResult Query(string text1, string text2, string text3, string text4, int number);
        [KeyId(9)]
        ObriNo.Licensing.Core.AvailableVersionInfo[] GetAvailableVersions(string text1, string text2, int number);
        [KeyId(10)]
        IDataStorage ReadStorage(byte[] data);
        [KeyId(11)]
        ILicenseData ReadRecord(byte[] data);
        [KeyId(12)]
        string GetText(string key);
        [KeyId(13)]
        void SetText(string key, string value);
        /// <summary>
        /// Removes the installed licence whose data this is; false when none is.
        /// </summary>
        [KeyId(14)]
        bool Remove(byte[] data);
        /// <summary>
        /// Makes the installed licence whose data this is the active one, read first; false when none is.
        /// </summary>
        [KeyId(15)]
        bool SetActive(byte[] data);
    }

    /// <summary>
    /// Typed reads of bools, numbers, strings and a byte array of a given count.
    /// </summary>
    public interface IValueReader
    {
        [KeyId(0)]
        bool ReadBool();
        [KeyId(1)]
        int ReadInt();
        [KeyId(2)]
        void WriteInt(int value);
        [KeyId(3)]
        byte ReadByte();
        [KeyId(4)]
        int ReadInt32();
        [KeyId(5)]
        uint ReadUInt32();
        [KeyId(6)]
        double ReadDouble();
        [KeyId(7)]
        string ReadString();
        [KeyId(8)]
        byte[] ReadBytes(int count);
    }
}
