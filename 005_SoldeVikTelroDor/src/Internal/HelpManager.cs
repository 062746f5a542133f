/*
 * Finds localized RTF help files and returns their contents, either as a WPF FlowDocument or as
 * raw RTF text. Both paths build the file path from RegistrySettings.InstallId, a "Help" folder
 * named after the current UI culture, and "<action>.<toolID>.rtf". A missing file is logged as a
 * warning, and a failed read is logged as an error. GetHelp also records the folder in the shared
 * static that HelpDir exposes.
 */
using System;
using SoldeVik.TelroDor.Logging;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Documents;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class HelpManager
    {
        /// <summary>
        /// Assigned only by GetRichTextHelpContent, so HelpDir stays null until GetHelp has run
        /// once.
        /// </summary>
        private static string? helpDir;

        public static string? HelpDir => helpDir;

        public static object? LoadHelpDocument(string action, int toolID)
        {
            FlowDocument? flowDoc = null;
            string filepath = action + "." + toolID.ToString() + ".rtf";
            string helpFolder = "Help\\{0}";
            // For example, action "Open", toolID 3 and culture "en-US" give
            // InstallId\Help\en-US\Open.3.rtf.
            filepath = Path.Combine(Path.Combine(RegistrySettings.InstallId, string.Format(helpFolder, CultureInfo.CurrentUICulture.Name)), filepath);
            if (File.Exists(filepath))
            {
                try
                {
                    // Created before loading, so a load that throws still returns a FlowDocument;
                    // null comes back only when the file is missing.
                    flowDoc = new FlowDocument();
                    TextRange textRange = new TextRange(flowDoc.ContentStart, flowDoc.ContentEnd);
                    using (FileStream fileStream = new FileStream(filepath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                    {
                        textRange.Load(fileStream, DataFormats.Rtf);
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(e, "Unable to populate flow doc from help file: {0}", filepath);
                }
            }
            else
            {
                Logger.Warn("RTFHelp file: {0} does not exist", filepath);
            }
            return flowDoc;
        }
        public static string GetHelp(string action, int toolID)
        {
            return GetRichTextHelpContent(action + "." + toolID.ToString() + ".rtf");
        }
        private static string GetRichTextHelpContent(string helpFileName)
        {
            string helpFolder = "Help\\{0}";
            // Recomputed on every call from the culture in effect at that moment.
            helpDir = Path.Combine(RegistrySettings.InstallId, string.Format(helpFolder, CultureInfo.CurrentUICulture.Name));
            string richTextHelpContent = Path.Combine(helpDir, helpFileName);
            string doc = string.Empty;
            if (File.Exists(richTextHelpContent))
            {
                FileStream fs;
                try
                {
                    // Opening and closing first sends an unopenable file to the catch, leaving doc
                    // as the empty string.
                    fs = new FileStream(richTextHelpContent, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
                    fs.Close();
                    doc = File.ReadAllText(richTextHelpContent);
                }
                catch (Exception e)
                {
                    Logger.Error(e, "Unable to open help file: {0}", richTextHelpContent);
                }
            }
            else
            {
                Logger.Warn("RTFHelp file: {0} does not exist", richTextHelpContent);
            }
            return doc;
        }
    }
}
