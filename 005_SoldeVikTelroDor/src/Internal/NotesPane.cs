using ArcGIS.Desktop.Framework;

namespace SoldeVik.TelroDor.Internal
{
    // The update notes in the host's notification list (TelroDorModule.CheckUpdateInfo).
    internal static class NotesPane
    {
        private const string NotesId = "soldevik_updateNotes";

        public static void UpdateNotesOnDock()
        {
            if (Once.UpdateNotes == null) return;
            NotificationManager.RemoveNotification(NotesId);
            NotificationManager.AddNotification(new NotificationItem(NotesId, Once.UpdateNotes));
        }

        public static void NotesClear() => NotificationManager.RemoveNotification(NotesId);
    }
}
