/*
 * Extension that reads a WPF application resource addressed by a URI into a byte array by copying
 * its stream into memory.
 */
using System;
using System.Threading.Tasks;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Resources;

namespace SoldeVik.TelroDor.Internal;

internal static class UriDownloader
{
    public static async Task<byte[]?> ReadBytesAsync(this Uri uri)
    {
        byte[]? result;
        StreamResourceInfo? resourceInfo = System.Windows.Application.GetResourceStream(uri);
        bool flag = resourceInfo == null;
        if (flag)
        {
            // An absent resource gives an empty array rather than null.
            result = new byte[0];
        }
        else
        {
            using (Stream stream = resourceInfo!.Stream)
            {
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    // ConfigureAwait(false) lets the copy resume without returning to the caller's
                    // synchronization context.
                    await stream.CopyToAsync(memoryStream).ConfigureAwait(false);
                    result = memoryStream.ToArray();
                }
            }
        }
        return result;
    }
}
