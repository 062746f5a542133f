namespace Licensing
{
    /// <summary>
    /// Four states numbered 0 to 3. A default value is Type2, not Other.
    /// </summary>
    internal enum ConnectionState
    {
        Type2 = 0,

        Field = 1,

        Method = 2,

        Other = 3
    }
}
