/*
 * Resolves a video URL for a key and the current release from a list that is loaded lazily on
 * first use. ResolveUrlAsync calls RefreshAsync, which under an async lock loads the list only
 * while the static field is still null. It chooses among an online download made at most once a
 * day, a JSON file under the user's application data folder, and an embedded resource. A valid
 * online copy that beats the cached file is written back to that file, so later starts can use it
 * without downloading. Failures are caught at each step and end in a null result rather than an
 * exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;

using SoldeVik.TelroDor.Tools.Video;

namespace SoldeVik.TelroDor.Internal;
/// <summary>Keeps the video URL list up to date and resolves entries for the current release.</summary>
internal static class VideoUrlCache
{
    /// <summary>
    /// Serializes RefreshAsync so that concurrent first callers trigger only one load; the others
    /// wait and then see the field already set.
    /// </summary>
    private static readonly AsyncLock refreshLock;
    private static readonly string cacheFilePath;
    /// <summary>
    /// Used for both reading and writing, so the cached file is written in the same
    /// simple-dictionary JSON shape it is later read back with.
    /// </summary>
    private static readonly DataContractJsonSerializerSettings serializerSettings;
    /// <summary>
    /// Stays null until a load succeeds; the shown code assigns it only inside RefreshAsync after
    /// the null check, so once set it is kept for the process lifetime.
    /// </summary>
    private static VideoUrls videoUrls;
    private static readonly RegistryDateTime lastCheck;

    static VideoUrlCache()
    {
        refreshLock = new AsyncLock();
        serializerSettings = new DataContractJsonSerializerSettings
        {
            UseSimpleDictionaryFormat = true,
            EmitTypeInformation = EmitTypeInformation.Never
        };
        cacheFilePath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
            StringResourceDecoder.Decrypt("", 59182),
            StringResourceDecoder.Decrypt("", 57541),
            StringResourceDecoder.Decrypt("", 60364),
            StringResourceDecoder.Decrypt("", 63560));
        // The last online check time lives in the registry rather than in the cache file, so it
        // survives even when the file is missing or unreadable.
        lastCheck = new RegistryDateTime(SoldeVik.TelroDor.Core.Customization_old.ToolCustomizer.GeneralRegistryPath, StringResourceDecoder.Decrypt("", 62713), TimeSettings.Default);
    }

    /// <summary>Returns the URL stored for the given key that matches the current release, or <see langword="null" />.</summary>
    public static async Task<string> ResolveUrlAsync(string key)
    {
        if (string.IsNullOrWhiteSpace(key))
        {
            return null;
        }

        await RefreshAsync();

        if (videoUrls == null)
        {
            return null;
        }

        try
        {
            // Nested maps go key, then version string, then URL; only the English table is
            // consulted.
            Dictionary<string, Dictionary<string, string>> locations = videoUrls.En;
            if (locations == null)
            {
                return null;
            }

            if (!locations.TryGetValue(key, out Dictionary<string, string> urls))
            {
                return null;
            }

            // The upper bound is a decoded prefix followed by the digits 25 and 1, giving the text
            // "251" after the prefix.
            string maxVersion = $"{StringResourceDecoder.Decrypt("", 59640)}{25}{1}";
            // Keys are sorted, then the last one that compares ordinally, ignoring case, at or
            // below the bound is taken. For example, with keys at prefix plus 240, 251 and 260,
            // the 251 entry is chosen; if every key is above the bound, the result is null.
            string version = urls.Keys.OrderBy(item => item).LastOrDefault(item => string.Compare(item, maxVersion, StringComparison.OrdinalIgnoreCase) <= 0);
            if (version != null)
            {
                return urls[version];
            }
        }
        catch
        {
        }

        return null;
    }

    /// <summary>The time of the last online check, kept in the registry.</summary>
    private static RegistryDateTime LastCheck
    {
        get
        {
            return lastCheck;
        }
    }

    /// <summary>Loads the URL list once, preferring a newer online copy over the cached file and the embedded data.</summary>
    private static async Task RefreshAsync()
    {
        using (await refreshLock.EnterAsync())
        {
            // Checked inside the lock so a caller that waited behind a finished load returns at
            // once.
            if (videoUrls != null)
            {
                return;
            }

            try
            {
                VideoUrls online = await LoadOnlineAsync();
                VideoUrls cached = ReadCachedFile();
                if (online != null && online.IsValid())
                {
                    // Versions compare as text, not as numbers. For example, "1.9" counts as newer
                    // than "1.10" because '9' sorts after '1'.
                    if (cached == null || !cached.IsValid() || string.Compare(online.FileVersion, cached.FileVersion, StringComparison.OrdinalIgnoreCase) > 0)
                    {
                        WriteCachedFile(JsonHelper.ToJsonString<VideoUrls>(online, serializerSettings));
                        videoUrls = online;
                    }
                    else
                    {
                        videoUrls = cached;
                    }

                    return;
                }

                if (cached != null && cached.IsValid())
                {
                    videoUrls = cached;
                    return;
                }

                // Reached when the online copy is absent or invalid and the cached file is too; if
                // the embedded data also fails, the field stays null and the next call tries
                // again.
                videoUrls = ReadEmbedded();
            }
            catch
            {
            }
        }
    }

    /// <summary>Downloads the URL list at most once a day; returns <see langword="null" /> otherwise or on failure.</summary>
    private static async Task<VideoUrls> LoadOnlineAsync()
    {
        try
        {
            DateTime lastChecked = LastCheck.Value;
            if (lastChecked.AddDays(1d) < DateTime.Now)
            {
                string json = await FetchTextAsync();
                VideoUrls result = JsonHelper.FromJson<VideoUrls>(json, serializerSettings);
                // The timestamp is saved only after parsing returns, so a throw during download or
                // parsing leaves it unchanged and the check is retried on the next refresh.
                LastCheck.Value = DateTime.Now;
                return result;
            }
        }
        catch
        {
        }

        return null;
    }

    /// <summary>Returns the URL list read from the cached file, or <see langword="null" />.</summary>
    private static VideoUrls ReadCachedFile()
    {
        try
        {
            if (File.Exists(cacheFilePath))
            {
                return JsonHelper.FromJson<VideoUrls>(File.ReadAllText(cacheFilePath), serializerSettings);
            }
        }
        catch
        {
        }

        return null;
    }

    /// <summary>Returns the URL list embedded into the add-in, or <see langword="null" />.</summary>
    private static VideoUrls ReadEmbedded()
    {
        try
        {
            return JsonHelper.FromJson<VideoUrls>(Properties.Resources.VideoUrls, serializerSettings);
        }
        catch
        {
        }

        return null;
    }

    /// <summary>Downloads the URL list as text.</summary>
    private static async Task<string> FetchTextAsync()
    {
        string url = StringResourceDecoder.Decrypt("", 63034);
        try
        {
            using HttpClient client = new HttpClient();
            using HttpResponseMessage response = await client.GetAsync(new Uri(url));
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsStringAsync();
        }
        catch (Exception ex)
        {
            // Errors are logged here and turned into a null result instead of being thrown to the
            // caller.
            Log.Error(ex, StringResourceDecoder.Decrypt("", 60806));
        }

        return null;
    }

    /// <summary>Writes text to the cached file, creating its folder when needed.</summary>
    private static void WriteCachedFile(string json)
    {
        try
        {
            string directory = Path.GetDirectoryName(cacheFilePath);
            // GetDirectoryName can return null or empty for a root path; in that case no folder is
            // created before writing.
            if (!string.IsNullOrWhiteSpace(directory))
            {
                Directory.CreateDirectory(directory);
            }

            File.WriteAllText(cacheFilePath, json);
        }
        catch
        {
        }
    }
}
