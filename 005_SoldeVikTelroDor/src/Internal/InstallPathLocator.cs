using System;
using System.IO;
using Microsoft.Win32;
using SoldeVik.TelroDor.Logging;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Contains methods to locate the executable of Google Earth Pro.
/// </summary>
internal static class InstallPathLocator
{
    /// <summary>
    /// Attempts to locate and return the file path to Google Earth Pro.
    /// </summary>
    /// <remarks>This method uses default installation paths and registry keys to determine the file path to the Google Earth Pro executable.</remarks>
    /// <returns>The path of the executable, or null if it was not found.</returns>
    internal static string ResolveInstallDirectory()
    {
        try
        {
            string result = null;

            // try to locate from default installation paths
            if (TryFindGoogleEarthProFromPath_1(out result)) { return result; }
            if (TryFindGoogleEarthProFromPath_2(out result)) { return result; }

            // fall back to registry search
            if (TryFindGoogleEarthProFromRegistry_1(out result)) { return result; }

            if (TryFindGoogleEarthProFromRegistry_2(out result)) { return result; }

            if (TryFindGoogleEarthProFromRegistry_3(out result)) { return result; }
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "Error while locating Google Earth Pro.");
        }

        return null;
    }

    /// <summary>
    /// Looks for the executable below the Program Files folder.
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    private static bool TryFindGoogleEarthProFromPath_1(out string path)
    {
        Logger.Info("Searching Google Earth Pro in Program Files ...");

        path = String.Empty;

        try
        {
            var file = Path.Combine(Environment.GetEnvironmentVariable("ProgramFiles"), @"Google\Google Earth Pro\client\googleearth.exe");

            if (File.Exists(file))
            {
                Logger.Info($"Google Earth found in {file}.");

                path = file;
                return true;
            }

            Logger.Info($"Google Earth not found in {file}.");
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "Error while searching Program Files.");
        }

        Logger.Info("Google Earth Pro not found (Program Files).");

        return false;
    }

    /// <summary>
    /// Looks for the executable below the 32-bit Program Files folder.
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    private static bool TryFindGoogleEarthProFromPath_2(out string path)
    {
        Logger.Info("Searching Google Earth Pro in Program Files (x86) ...");

        path = String.Empty;

        try
        {
            var file = Path.Combine(Environment.GetEnvironmentVariable("ProgramFiles(x86)"), @"Google\Google Earth Pro\client\googleearth.exe");

            if (File.Exists(file))
            {
                Logger.Info($"Google Earth found in {file}.");

                path = file;
                return true;
            }

            Logger.Info($"Google Earth not found in {file}.");
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "Error while searching Program Files (x86).");
        }

        Logger.Info("Google Earth Pro not found (Program Files (x86)).");

        return false;
    }

    /// <summary>
    /// Attempts to locate the executable of Google Earth Pro through the registered KML file type.
    /// </summary>
    /// <param name="path"> When this method returns, contains the path of Google Earth Pro if found; otherwise, null.
    /// </param>
    /// <returns>true if the path of Google Earth Pro is found in the registry and the file exists; otherwise, false.
    /// </returns>
    private static bool TryFindGoogleEarthProFromRegistry_1(out string path)
    {
        string progId = null;

        path = null;

        Logger.Info("Searching registry for the KML file type ...");

        try
        {
            using (var key = Registry.ClassesRoot.OpenSubKey(".kml", false))
            {
                if (key != null)
                {
                    progId = key.GetValue(null) as string;
                }
            }

            if (string.IsNullOrEmpty(progId))
            {
                Logger.Info($"ProgId for .kml: {progId} is empty.");
            }
            else
            {
                Logger.Info($"ProgId for .kml: {progId} found.");

                using var sk = Registry.ClassesRoot.OpenSubKey($@"{progId}\DefaultIcon", false);
                if (sk != null)
                {
                    var file = sk.GetValue(null) as string;

                    if (File.Exists(file))
                    {
                        Logger.Info($"Google Earth found in {file}.");

                        path = file;
                        return true;
                    }

                    Logger.Info($"Google Earth not found in {file}.");
                }
            }
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "Error while searching the KML file type.");
        }

        Logger.Info("Google Earth Pro not found (KML file type).");

        return false;
    }

    /// <summary>
    /// Attempts to locate the executable of Google Earth Pro through the open command of the KML file type.
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    private static bool TryFindGoogleEarthProFromRegistry_2(out string path)
    {
        path = String.Empty;

        Logger.Info("Searching registry for the KML open command ...");

        try
        {
            string command = null;

            using var key = Registry.ClassesRoot.OpenSubKey(@"Google Earth.kmlfile\shell\open\command", false);
            if (key != null)
            {
                Logger.Info("Registry ClassesRoot KML open command");

                command = key.GetValue(null) as string;
                var extension = ".exe";
                var index = command.IndexOf(extension);

                if (index >= 0)
                {
                    command = command.Substring(0, index + extension.Length);
                }

                if (command[0] == '"')
                {
                    command = command.Substring(1);

                    if (File.Exists(command))
                    {
                        Logger.Info($"Google Earth found in {command}.");

                        path = command;
                        return true;
                    }

                    Logger.Info($"Google Earth not found in {command}.");
                }
            }
            else
            {
                Logger.Info("KML open command not found in registry.");
            }
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "Error while searching the KML open command.");
        }

        Logger.Info("Google Earth Pro not found (KML open command).");

        return false;
    }

    /// <summary>
    /// Attempts to locate the executable of Google Earth Pro through the open command of the KMZ file type.
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    private static bool TryFindGoogleEarthProFromRegistry_3(out string path)
    {
        path = String.Empty;

        Logger.Info("Searching registry for the KMZ open command ...");

        try
        {
            string command = null;

            using var key = Registry.ClassesRoot.OpenSubKey(@"Google Earth.kmzfile\shell\open\command", false);
            if (key != null)
            {
                Logger.Info("Registry ClassesRoot KMZ open command");

                command = key.GetValue(null) as string;
                var extension = ".exe";
                var index = command.IndexOf(extension);

                if (index >= 0)
                {
                    command = command.Substring(0, index + extension.Length);
                }

                if (command[0] == '"')
                {
                    command = command.Substring(1);

                    if (File.Exists(command))
                    {
                        Logger.Info($"Google Earth found in {command}.");

                        path = command;
                        return true;
                    }

                    Logger.Info($"Google Earth not found in {command}.");
                }
            }
            else
            {
                Logger.Info("KMZ open command not found in registry.");
            }
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "Error while searching the KMZ open command.");
        }

        Logger.Info("Google Earth Pro not found (KMZ open command).");

        return false;
    }
}
