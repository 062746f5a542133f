using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.GPX.AddGpx
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [DebuggerNonUserCode]
    internal sealed class AddGpxResources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal AddGpxResources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::SoldeVik.TelroDor.Internal.AbsentResourceManager(StringResourceDecoder.Decrypt("", 61098), typeof(AddGpxResources).Assembly);
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        public static string ProgressMessage =>
            ResourceManager.GetString(StringResourceDecoder.Decrypt("", 62493), resourceCulture);

        public static string WarningMessage =>
            ResourceManager.GetString(StringResourceDecoder.Decrypt("", 60150), resourceCulture);

        public static string ErrorMessage =>
            ResourceManager.GetString(StringResourceDecoder.Decrypt("", 58674), resourceCulture);

        public static string SuccessMessage =>
            ResourceManager.GetString(StringResourceDecoder.Decrypt("", 62918), resourceCulture);

        public static string CancelledMessage =>
            ResourceManager.GetString(StringResourceDecoder.Decrypt("", 58176), resourceCulture);

        public static string SkippedFileMessage =>
            ResourceManager.GetString(StringResourceDecoder.Decrypt("", 60913), resourceCulture);

        public static string InvalidFileMessage =>
            ResourceManager.GetString(StringResourceDecoder.Decrypt("", 61747), resourceCulture);

        public static string ImportCompleteMessage =>
            ResourceManager.GetString(StringResourceDecoder.Decrypt("", 59331), resourceCulture);

        public static string NoMapViewMessage =>
            ResourceManager.GetString(StringResourceDecoder.Decrypt("", 57857), resourceCulture);

        public static string FileNotFoundMessage =>
            ResourceManager.GetString(StringResourceDecoder.Decrypt("", 58613), resourceCulture);
    }
}
