/*
 * Holds a label and a version number and converts them to and from bytes. LoadFromBytes builds a
 * stream and a reader configured with HostInfo.edq(), then hands both the reader and this object
 * to pa.edu. SaveToBytes builds a writer the same way, hands it to pf.eee, and then passes the
 * stream contents with the given blob to ph.eei. WriteTo and ReadFrom are virtual, so derived
 * types can extend the layout, but the read order must mirror the write order. ActivationCount is
 * derived on each access rather than stored.
 */
namespace SoldeVik.TelroDor.Internal;

internal class PersistedState
{
    [System.Diagnostics.DebuggerBrowsable(
        System.Diagnostics.DebuggerBrowsableState.Never
    )]
    private string label;
    [System.Diagnostics.DebuggerBrowsable(
        System.Diagnostics.DebuggerBrowsableState.Never
    )]
    private int version;
    public string Label
    {
        get => label;
        set => label = value;
    }
    public int Version
    {
        get => version;
        set => version = value;
    }
    /// <summary>
    /// Returns 0 unless the string from ou.edi(this) passes the TextMatcher.eam check and ov.edk
    /// succeeds in filling count. Any failed step yields 0 rather than throwing.
    /// </summary>
    public int ActivationCount
    {
        get
        {
            if (TextMatcher.eam(
                ou.edi(this),
                StringDecryptor.DecryptString("", 59510)
            ))
            {
                int count = 0;
                if (ov.edk(
                    ou.edi(this),
                    ref count
                ))
                {
                    return count;
                }
            }
            return 0;
        }
    }
    public PersistedState()
    {
    }
    /// <summary>
    /// The version is taken from MachineInfo.edm() instead of being supplied by the caller.
    /// </summary>
    public PersistedState(
        string label
    ) :
        this(
            label,
            MachineInfo.edm()
        )
    {
    }
    /// <summary>
    /// Nested try/finally blocks dispose the reader before the stream, the reverse of their
    /// creation order, even when reading throws.
    /// </summary>
    public void LoadFromBytes(
        byte[] data
    )
    {
        System.IO.MemoryStream stream = ox.edo(
            data
        );
        try {
            System.IO.BinaryReader reader = oz.eds(
                stream,
                HostInfo.edq()
            );
            try {
                pa.edu(
                    this,
                    reader
                );
            } finally {
                if (reader != null)
                {
                    EnumeratorDisposer.Dispose(
                        reader
                    );
                }
            }
        } finally {
            if (stream != null)
            {
                EnumeratorDisposer.Dispose(
                    stream
                );
            }
        }
    }
    /// <summary>
    /// The fields are set through pb.edw and pc.edy, the same calls ReadFrom uses, so construction
    /// and loading set state the same way.
    /// </summary>
    public PersistedState(
        string label, int version
    )
    {
        pb.edw(
            this,
            label
        );
        pc.edy(
            this,
            version
        );
    }
    /// <summary>
    /// The writer's finally block runs before pg.eeg takes the stream contents. The stream itself
    /// is disposed only after ph.eei has returned the result.
    /// </summary>
    public byte[] SaveToBytes(
        EncryptedBlob blob
    )
    {
        System.IO.MemoryStream stream = pd.eea();
        try {
            System.IO.BinaryWriter writer = pe.eec(
                stream,
                HostInfo.edq()
            );
            try {
                pf.eee(
                    this,
                    writer
                );
            } finally {
                if (writer != null)
                {
                    EnumeratorDisposer.Dispose(
                        writer
                    );
                }
            }
            return ph.eei(
                blob,
                pg.eeg(stream)
            );
        } finally {
            if (stream != null)
            {
                EnumeratorDisposer.Dispose(
                    stream
                );
            }
        }
    }
    /// <summary>
    /// Writes the value from ou.edi(this) first and the value from pi.eek(this) second. An override
    /// that changes this layout needs a matching change in ReadFrom.
    /// </summary>
    protected internal virtual void WriteTo(
        System.IO.BinaryWriter writer
    )
    {
        BinaryWriteHelper.eby(
            writer,
            ou.edi(
                this
            )
        );
        pj.eem(
            writer,
            pi.eek(
                this
            )
        );
    }
    /// <summary>
    /// Reads a string and hands it to pb.edw, then reads a value through pk.eeo and hands it to
    /// pc.edy. This mirrors the order in which WriteTo writes.
    /// </summary>
    protected internal virtual void ReadFrom(
        System.IO.BinaryReader reader
    )
    {
        pb.edw(
            this,
            BinaryReadHelper.ecg(
                reader
            )
        );
        pc.edy(
            this,
            pk.eeo(
                reader
            )
        );
    }
}
