/*
 * Keeps its own copy of the caller's bytes, so later edits to the original array do not change
 * what Encode returns. Encode passes that copy, with the static Key, to ROT13Transform.
 */
using System;
using System.Security.Cryptography;

namespace SoldeVik.TelroDor.Core.Statistics;

public sealed class StatisticsEncoder
{
    private static readonly byte[] Key;
    private readonly byte[] _data;

    public StatisticsEncoder(byte[] data)
    {
        if (data == null)
            throw new ArgumentNullException(nameof(data));

        _data = (byte[])data.Clone();
    }

    public byte[] Encode() => new ROT13Transform(StatisticsEncoder.Key).Transform(_data);
}
