/*
 * Locates and loads the XSL style sheets used for export. GetTemplateFiles resolves the template
 * folder, taking relative paths against the add-in assembly's folder, and lists the .xsl files in
 * it and its subfolders. GetTemplateDisplayName turns such a path into a short label.
 * LoadTransform compiles a chosen file or, when the name is not an existing file, the built-in
 * default style sheet.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Xml;
using System.Xml.Xsl;
using ArcGIS.Desktop.Framework.Dialogs;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor.Internal
{
    internal static class XslTemplates
    {
        /// <summary>
        /// File name extension of the XSL style sheets.
        /// </summary>
        private const string TemplateExtension = ".xsl";

        /// <summary>
        /// Name of the style sheet folder.
        /// </summary>
        public static string TemplateFolder => Resources.XslTemplateFolder;

        /// <summary>
        /// Name of the default style sheet.
        /// </summary>
        public static string DefaultTemplate => Resources.DefaultXslTemplateName;

        /// <summary>
        /// Expands the folder from the add-in settings to an absolute path, resolved against the
        /// process's current directory when it is not rooted.
        /// </summary>
        internal static string TemplateRootPath => Path.GetFullPath(AddInSettingsProvider.Current.TemplatesFolder);

        /// <summary>
        /// The string array of valid template files in the template folder.
        /// </summary>
        /// <returns></returns>
        public static string[] GetTemplateFiles()
        {
            try
            {
                string text = DataExtractionTemplateManager.GetTemplateFolderPath();
                // A path equal to its own full form is already absolute and is used as is. Any
                // other path is treated as relative to the assembly folder.
                if (!string.Equals(Path.GetFullPath(text), text, StringComparison.OrdinalIgnoreCase))
                {
                    if (Path.IsPathRooted(text))
                    {
                        string root = Path.GetPathRoot(text);
                        // A rooted path without a drive, such as \Templates, loses its single
                        // leading separator so that Path.Combine keeps the assembly folder instead
                        // of discarding it.
                        if (root.Length >= 1 && (root[0] == Path.DirectorySeparatorChar || root[0] == Path.AltDirectorySeparatorChar))
                        {
                            text = text.Substring(1);
                        }
                    }
                    text = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), text);
                }

                if (System.IO.Directory.Exists(text))
                {
                    // Searches all subfolders and returns full paths.
                    return Directory.GetFiles(text, "*" + ".xsl", SearchOption.AllDirectories);
                }
            }
            catch (Exception ex)
            {
                // Any failure is reported through the handler and yields an empty list instead of
                // an exception.
                ExceptionHandler.Handle(ex, "Error getting style sheets: ");
            }

            // Also the result when the folder does not exist.
            return new string[0];
        }

        public static string GetTemplateDisplayName(string Name)
        {
            if (string.IsNullOrEmpty(Name))
            {
                throw new ArgumentOutOfRangeException("Name");
            }

            // Takes the base file name up to the first hyphen and replaces underscores with
            // spaces. For example, Site_Report-long.xsl gives Site Report, while a name with no
            // hyphen keeps its whole base name.
            string value = Path.GetFileNameWithoutExtension(Name);
            int startIndex = value.IndexOf("-", StringComparison.OrdinalIgnoreCase);
            if (startIndex < 0)
            {
                startIndex = value.Length;
            }
            return value.Substring(0, startIndex).Replace('_', ' ');
        }

        /// <summary>
        /// Gets the XSLT.
        /// </summary>
        /// <param name="Name">The name.</param>
        /// <returns></returns>
        public static XslCompiledTransform LoadTransform(string Name = "")
        {
            using TextReader textReader = File.Exists(Name) ? File.OpenText(Name) : new StringReader(Resources.DefaultXslStyleSheet);
            using XmlTextReader reader = new XmlTextReader(textReader);
            // Disables resolution of external resources such as DTDs and entity references while
            // the style sheet is read.
            reader.XmlResolver = null;
            XslCompiledTransform xslCompiledTransform = new XslCompiledTransform();
            // Compiles the style sheet fully here, because both readers are disposed when the
            // method returns.
            xslCompiledTransform.Load(reader);
            return xslCompiledTransform;
        }
    }
}
