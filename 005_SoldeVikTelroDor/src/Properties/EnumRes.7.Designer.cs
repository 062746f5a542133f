namespace SoldeVik.TelroDor.Properties {

    internal sealed partial class EnumRes {

        public static string ResourceText61946 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Copy Name", 61946), resourceCulture);
            }
        }
        public static string ResourceText62155 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Copy Parent", 62155), resourceCulture);
            }
        }
        public static string ResourceText60322 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Copy Path", 60322), resourceCulture);
            }
        }
        public static string ResourceText62043 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Copy RelPath", 62043), resourceCulture);
            }
        }
        public static string ResourceText57787 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Delete", 57787), resourceCulture);
            }
        }
        public static string ResourceText58576 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Find Duplicates...", 58576), resourceCulture);
            }
        }
        public static string ResourceText61705 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Explorer", 61705), resourceCulture);
            }
        }
        public static string ResourceText57708 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Export...", 57708), resourceCulture);
            }
        }
        public static string ResourceText60223 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Export Multiple...", 60223), resourceCulture);
            }
        }
        public static string ResourceText63400 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Extract", 63400), resourceCulture);
            }
        }
        public static string ResourceText60015 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Filter...", 60015), resourceCulture);
            }
        }
        public static string ResourceText63602 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Index...", 63602), resourceCulture);
            }
        }
        public static string ResourceText61776 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Import...", 61776), resourceCulture);
            }
        }
        public static string ResourceText59276 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Load into Map", 59276), resourceCulture);
            }
        }
        public static string ResourceText59219 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("New", 59219), resourceCulture);
            }
        }
        public static string ResourceText61307 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Open", 61307), resourceCulture);
            }
        }
        public static string ResourceText59832 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Open in New View", 59832), resourceCulture);
            }
        }
        public static string ResourceText60903 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Overview", 60903), resourceCulture);
            }
        }
        public static string ResourceText61379 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Paste", 61379), resourceCulture);
            }
        }
        public static string ResourceText62163 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Paste Multiple...", 62163), resourceCulture);
            }
        }
        public static string ResourceText60136 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Properties", 60136), resourceCulture);
            }
        }
        public static string ResourceText59659 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Project Templates", 59659), resourceCulture);
            }
        }
        public static string ResourceText58728 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Refresh", 58728), resourceCulture);
            }
        }
        public static string ResourceText63014 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Release Locks", 63014), resourceCulture);
            }
        }
        public static string ResourceText61971 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Rename", 61971), resourceCulture);
            }
        }
        public static string ResourceText57744 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("RoboCopy...", 57744), resourceCulture);
            }
        }
        public static string ResourceText60537 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Repair", 60537), resourceCulture);
            }
        }
        public static string ResourceText60262 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Repair Multiple...", 60262), resourceCulture);
            }
        }
        public static string ResourceText60499 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Save As...", 60499), resourceCulture);
            }
        }
        public static string ResourceText59870 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Sort", 59870), resourceCulture);
            }
        }
        public static string ResourceText59278 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Toolboxes", 59278), resourceCulture);
            }
        }
        public static string ResourceText63357 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Toolboxes (Client)", 63357), resourceCulture);
            }
        }
        public static string ResourceText61116 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Tools Folder", 61116), resourceCulture);
            }
        }
        public static string ResourceText62361 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Tools Folder (Release)", 62361), resourceCulture);
            }
        }
        public static string ResourceText59718 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Truncate...", 59718), resourceCulture);
            }
        }
        public static string ResourceText63330 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Watch for Changes", 63330), resourceCulture);
            }
        }
        public static string ResourceText58261 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Web Help", 58261), resourceCulture);
            }
        }
        public static string ResourceText59039 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Web Images...", 59039), resourceCulture);
            }
        }
        public static string ResourceText62760 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Word Wheel...", 62760), resourceCulture);
            }
        }
        public static string ResourceText59123 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Write Errors...", 59123), resourceCulture);
            }
        }
        public static string ResourceText58070 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Write Errors Multiple...", 58070), resourceCulture);
            }
        }
        public static string ResourceText60484 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Zip", 60484), resourceCulture);
            }
        }
        public static string ResourceText63368 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider2.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Zip Multiple...", 63368), resourceCulture);
            }
        }
    }
}
