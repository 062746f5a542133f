/*
 * Turns a layer source into an awaitable query by handing it to an expansion helper together with
 * a selector that casts an element back to a layer source.
 */
using System;

namespace SoldeVik.TelroDor.Internal;

internal static class MapMemberExtensions2
{
    public static IAwaitableQuery<TMapMember> AsCollection<TMapMember>(this ILayerSource<TMapMember> enumerable)
        where TMapMember : class, ILayer
    {
        if (enumerable == null)
            throw new ArgumentNullException(nameof(enumerable));
        // The static lambda captures nothing, and an element that is not a layer source maps to
        // null.
        return AsyncSequenceHelpers.ExpandAsync<TMapMember>(enumerable, static x => x as ILayerSource<TMapMember>);
    }
}
