using System.Collections.Generic;
using ArcGIS.Desktop.Editing.Events;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal
{
    // Whether a completed edit deleted or modified a row of a map member (the Identify Pro pane's edit handler)
    internal static class EditCompletedHelper
    {
        public static bool IsDeleted(EditCompletedEventArgs args, MapMember mapMember, long objectId) => Contains(args.Deletes, mapMember, objectId);

        public static bool IsModified(EditCompletedEventArgs args, MapMember mapMember, long objectId) => Contains(args.Modifies, mapMember, objectId);

        private static bool Contains(IReadOnlyDictionary<MapMember, List<long>> edits, MapMember mapMember, long objectId) =>
            edits != null && edits.TryGetValue(mapMember, out var ids) && ids.Contains(objectId);
    }
}
