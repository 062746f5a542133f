/*
 * Builds a pack URI for the product icon in the executing assembly, picking the image path by host
 * theme, and returns it as a string or Uri.
 */
using System;
using System.Reflection;
using ArcGIS.Desktop.Framework;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.ArcGISPro.Resources
{
    public static class ResourcesHelper
    {
        public static string GetProductIconUrl(int size)
        {
            string?[] parts = new string?[] { "pack://application:,,,/", Assembly.GetExecutingAssembly().GetName().Name, ";component/", (FrameworkApplication.ApplicationTheme == ApplicationTheme.Default ? "Images/IconProLight-2x.png" : "Resources/Images/icon-2x.png"), null };
            // Size only sets the query suffix, so 32 gives "?v=32" on the same image.
            parts[parts.Length - 1] = $"?v={size}";
            return string.Concat(parts);
        }

		public static Uri GetProductIconUri(int size)
		{
			return new(GetProductIconUrl(size));
		}
    }
}
