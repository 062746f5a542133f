/*
 * Holds one shared product identity, made up of a fixed GUID string constant, a profile, a byte
 * array and an install identifier. Callers reach it only through the static Instance property,
 * which builds the object the first time it is read. Profile and InstallId are read-only views of
 * the fields held by that one object.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// 製品の識別情報を保持するクラスです。
/// </summary>
/// <remarks><para>
/// 製品の識別情報を保持するクラスです。シングルトンに相当します。
/// </para></remarks>
internal sealed class ProductIdentity
{
    #region フィールド

    /// <summary>
    /// 唯一のインスタンスを格納します。
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static ProductIdentity instance;

    /// <summary>
    /// この製品固有の文字列 GUID を指定します。
    /// </summary>
    public const string ProductGuid = "4f096f62-91c7-48e0-b05c-a95aeddc64ea";

    /// <summary>
    /// プロファイルを格納します。
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly CachedResource profile;

    /// <summary>
    /// バイト列を格納します。
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private byte[] rawBytes;

    /// <summary>
    /// インストール識別子を格納します。
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Guid installId;

    #endregion フィールド

    #region プロパティ

    /// <summary>
    /// 唯一のインスタンスを得ます。
    /// </summary>
    internal static ProductIdentity Instance
    {
        get
        {
            // The first read builds the object with the parameterless constructor and caches it in
            // the static field.
            if (instance is null)
                instance = new();
            // Every later read returns the same cached object, so callers share one profile and
            // install identifier.
            return instance;
        }
    }

    /// <summary>
    /// プロファイルを得ます。
    /// </summary>
    internal CachedResource Profile => profile;

    /// <summary>
    /// インストール識別子を得ます。
    /// </summary>
    internal Guid InstallId => installId;

    #endregion プロパティ
}
