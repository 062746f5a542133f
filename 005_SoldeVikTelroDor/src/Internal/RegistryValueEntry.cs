/*
 * Holds a registry value kind and its data together as one plain mutable pair.
 */
using Microsoft.Win32;


namespace SoldeVik.TelroDor.Internal;

internal sealed class RegistryValueEntry
{
    private RegistryValueKind kind;

    /// <summary>
    /// Stored as object, and nothing checks it against kind, so callers keep the two consistent.
    /// </summary>
    private object data;

    public RegistryValueKind ValueKind { 
        get { 
            return kind; 
        } 
        set { 
            kind = value; 
        } 
    }
    public object Value {
        get { 
            return data; 
        } 
        set { 
            data = value; 
        } 
    }
}
