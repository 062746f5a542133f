/*
 * Supplies read-only static string properties, each of which gets its text by passing three values
 * to SingletonHolder3635.GetString. Those values are the resource manager returned by
 * SharedHolder325.GetResourceManager, the value StringResourceDecoder.Decrypt returns for an empty
 * string and a fixed integer, and the class's resourceCulture member. The properties differ only
 * in that integer, and no two of them use the same one. Nothing is stored between reads, so every
 * access repeats all three calls. The getters are static and use resourceCulture without an
 * instance, so that member is static as well and is shared by every property here.
 */
using System.Resources;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.Properties
{
    public partial class Resources
    {
        /// <summary>
        /// Get-only, so callers can read this text but never assign it; the same holds for every
        /// property below.
        /// </summary>
        public static string XTUpdateNotificationWindow_DoNotNotifyAboutThisVersion
        {
            get
            {
                // C# evaluates arguments left to right, so each read calls GetResourceManager
                // first, then Decrypt, and reads resourceCulture last, just before GetString runs.
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 59489), resourceCulture);
            }
        }

        /// <summary>
        /// To add a string, copy this shape: a get-only static property whose getter makes the same
        /// three calls with a new integer that no property here uses.
        /// </summary>
        public static string XTUpdateNotificationWindow_Download
        {
            get
            {
                // The integer is the only input that tells this lookup apart, and the property's
                // name is never passed on, so renaming the property does not change what it
                // returns, while editing the integer does.
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 59121), resourceCulture);
            }
        }

        public static string XTUpdateNotificationWindow_InstalledVersion
        {
            get
            {
                // The getter has no try or catch, so an exception thrown by GetResourceManager,
                // Decrypt or GetString reaches whoever read the property.
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 59803), resourceCulture);
            }
        }

        public static string XTUpdateNotificationWindow_NewVersion
        {
            get
            {
                // resourceCulture is read at access time, so assigning it affects only later
                // reads; a string a caller already took from this property keeps its old text.
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 61985), resourceCulture);
            }
        }

        public static string XTUpdateNotificationWindow_SeeWhatsNew
        {
            get
            {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 60754), resourceCulture);
            }
        }

        public static string XtVariable_ExistingFieldWarning
        {
            get
            {
                // Whatever GetString returns is handed back as is; no fallback text or empty
                // default is substituted here.
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 62243), resourceCulture);
            }
        }

        public static string XtWizard_AddResults_Message
        {
            get
            {
                // There is no lock in this getter, so concurrent reads run the three calls side by
                // side; any thread safety rests on those helpers and on resourceCulture not
                // changing during a read.
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 60653), resourceCulture);
            }
        }

        public static string XtWizard_BackgroundButton_Caption
        {
            get
            {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 58610), resourceCulture);
            }
        }

        public static string XtWizard_CancelButton_Caption
        {
            get
            {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 60046), resourceCulture);
            }
        }

        public static string XtWizard_CloseToolWindowOnRun_Label
        {
            get
            {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 63725), resourceCulture);
            }
        }

        public static string XtWizard_Error_FailToMakeReport
        {
            get
            {
                // The integer is a literal, so every read of this property passes Decrypt the same
                // two arguments; only resourceCulture can differ from one read to the next.
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 61889), resourceCulture);
            }
        }

        public static string XtWizard_Error_FailToMakeScreenshot
        {
            get
            {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 62464), resourceCulture);
            }
        }

        public static string XtWizard_Error_FailToOpenCustomize
        {
            get
            {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 59354), resourceCulture);
            }
        }

        public static string XtWizard_Extras_Customize_Caption
        {
            get
            {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 60093), resourceCulture);
            }
        }

        public static string XtWizard_Extras_Help_Caption
        {
            get
            {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 59981), resourceCulture);
            }
        }

        public static string XtWizard_Extras_Report_Caption
        {
            get
            {
                // Reading a property twice makes two full lookups; code that needs the same text
                // many times can read it once into a local.
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 60577), resourceCulture);
            }
        }

        public static string XtWizard_Extras_Save_Caption
        {
            get
            {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 59587), resourceCulture);
            }
        }

        public static string XtWizard_Extras_Screenshot_Caption
        {
            get
            {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 58604), resourceCulture);
            }
        }

        public static string XtWizard_Extras_Video_Caption
        {
            get
            {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 59916), resourceCulture);
            }
        }

        public static string XtWizard_FixErrors_Message
        {
            get
            {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 58538), resourceCulture);
            }
        }

        public static string XtWizard_GeneralError_Title
        {
            get
            {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 61112), resourceCulture);
            }
        }

        public static string XtWizard_GeneralSuccess_Title
        {
            get
            {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 62376), resourceCulture);
            }
        }

        public static string XtWizard_GenericRunToolFailure_Message
        {
            get
            {
                // GetResourceManager is called anew on each read, so SharedHolder325, not this
                // class, decides which manager object is used.
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 58646), resourceCulture);
            }
        }

        public static string XtWizard_Incomplete_Message
        {
            get
            {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 59383), resourceCulture);
            }
        }

        public static string XtWizard_OpenOutputFolder
        {
            get
            {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 59732), resourceCulture);
            }
        }

        public static string XtWizard_RunButton_Caption
        {
            get
            {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 60615), resourceCulture);
            }
        }

        public static string XtWizard_RunTool_Message
        {
            get
            {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 58040), resourceCulture);
            }
        }

        public static string XtWizard_StartToolError_Message
        {
            get
            {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 58091), resourceCulture);
            }
        }

        public static string XtWizard_StartToolError_Title
        {
            get
            {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 62973), resourceCulture);
            }
        }

        public static string XtWizard_SummaryPage_NameColumn
        {
            get
            {
                // All getters share one return path, so a change to how one lookup is done has to
                // be repeated in every getter to keep them alike.
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 60103), resourceCulture);
            }
        }

        public static string XtWizard_SummaryPage_Title
        {
            get
            {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 61572), resourceCulture);
            }
        }

        public static string XtWizard_SummaryPage_ValueColumn
        {
            get
            {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 60537), resourceCulture);
            }
        }

        public static string XtWizard_ToolCancelled_Message
        {
            get
            {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 62633), resourceCulture);
            }
        }

        public static string XtWizard_ToolCancelled_Title
        {
            get
            {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 57849), resourceCulture);
            }
        }

        public static string Yes
        {
            get
            {
                // Like the others, this getter differs from its neighbours only in its integer
                // literal; giving it another property's integer would make the two pass identical
                // arguments to every call.
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("", 61706), resourceCulture);
            }
        }
    }
}
