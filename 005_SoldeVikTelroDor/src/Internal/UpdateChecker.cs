/*
 * Decides when to poll an update feed, downloads and parses the feed XML, and keeps the newest
 * qualifying product entry in static fields. ShouldCheckForUpdate reads a last-check slot and a
 * success flag from a per-user registry key. CheckForUpdatesAsync replaces the cached XmlDocument,
 * and RefreshFeedStatus passes that document to a helper and records its outcome.
 * TryGetUpdateStatus then packs the stored title, links and versions into a ProjectMetadata. Every
 * registry access here runs under one shared lock, and times are stored as ten-minute slots
 * counted from a local 1970 epoch.
 */
using System;
using System.Collections;
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml;

using Microsoft.Win32;

namespace SoldeVik.TelroDor.Internal;

internal static class UpdateChecker {
  /// <summary>
  /// Taken by every method that opens the registry key, so reads and writes of the stored values
  /// never interleave between threads.
  /// </summary>
  private static readonly object _registryLock;
  private static readonly string _feedUrl;
  private static readonly string _baseKeyPath;
  private static readonly string _registryPath;
  private const string _keyLastCheckTime = "LastCheckTime";
  private const string _keyLastCheckSucceeded = "LastCheckSucceeded";
  private const string _keyBlockUpTo = "BlockUpTo";
  /// <summary>
  /// Length of one slot; the slot conversions below repeat 600 seconds as literals, so a change
  /// here must be mirrored there.
  /// </summary>
  private const int _slotSeconds = 600;
  private const int _slotGraceSeconds = 24 * 3600;
  /// <summary>
  /// Retry delay used by ShouldCheckForUpdate in place of the configured check period when the last
  /// recorded check did not succeed.
  /// </summary>
  private const int _missingCheckFallbackMinutes = 30;
  /// <summary>
  /// Null means no feed yet, a download in progress or a cleared cache; HasFeed reports exactly
  /// this.
  /// </summary>
  private static XmlDocument? s_cachedDoc;
  private static string? s_title;
  private static string? s_downloadLink;
  private static string? s_evolutionLink;
  private static string? s_tutorialLink;
  private static Version? s_availableVersion;

  public static Version InstalledVersion {
    get {
      return SingletonHolder1825.cntv(SingletonHolder1815.cntt(Slot217.coys()));
    }
  }

  public static Version AvailableVersion {
    get {
      // Fetched on first read; assigning null through the setter makes the next read fetch again.
      s_availableVersion ??= SelfInstanceHolder323.fclk();
      return s_availableVersion;
    }
    set {
      s_availableVersion = value;
    }
  }

  public static bool HasFeed {
    get {
      return s_cachedDoc is not null;
    }
  }

  public static bool TryGetUpdateStatus(out ProjectMetadata status) {
    Version cachedVersion = null;
    ProjectMetadata metadata = SelfInstanceHolder324.fclm();
    SelfInstanceHolder325.fclo(metadata, s_evolutionLink);
    SelfInstanceHolder326.fclq(metadata, s_tutorialLink);
    SelfInstanceHolder327.fcls(metadata, SingletonHolder1745.ToText(SelfInstanceHolder323.fclk()));
    SelfInstanceHolder328.fclu(metadata, s_title);
    SelfInstanceHolder329.fclw(metadata, SingletonHolder1745.ToText(SingletonHolder3545.cohc()));
    SelfInstanceHolder330.fcly(metadata, s_downloadLink);
    // status is assigned before the version checks, so callers get filled metadata even when the
    // method returns false.
    status = metadata;
    // If a cached version exists and the comparison against it fails, the method stops here;
    // otherwise the same comparison is made against the available version.
    if (SelfInstanceHolder331.fcma(ref cachedVersion) && !SelfInstanceHolder332.fcmc(SingletonHolder3545.cohc(), cachedVersion)) {
      return false;
    }

    return SelfInstanceHolder332.fcmc(SingletonHolder3545.cohc(), SelfInstanceHolder323.fclk());
  }

  private static bool TryGetCachedVersion(out Version latestVersion) {
    latestVersion = null;
    try {
      lock(_registryLock) {
        using RegistryKey? key = InstanceHolder0768.crpg(Registry.CurrentUser, _registryPath, RegistryKeyPermissionCheck.ReadSubTree);
        // True only when the key exists and its value parses as a Version; a missing key or value,
        // or a parse failure, leaves latestVersion null.
        if (key != null && InstanceHolder4257.csqc(InstanceHolder0479.crmy(InstanceHolder1408.crue(key, StringResourceDecoder.Decrypt("", 61834))), ref latestVersion)) {
          return true;
        }
      }
    } catch (Exception ex) {
      // Registry errors are logged and treated like a missing value.
      SingletonHolder0384.cnit(ex, StringResourceDecoder.Decrypt("", 63628));
    }
    return false;
  }

  public static bool ShouldCheckForUpdate() {
    int lastCheckSlot = 0;
    int lastCheckSucceeded = 0;
    if (!NewVersionCheckReader.evbl(UpdateSettingsStoreProvider.evbj(AddInSettingsProvider.enyn()))) {
      return false;
    }
    try {
      lock(_registryLock) {
        int checkPeriod = CheckPeriodReader.evbp(UpdateSettingsStoreProvider.evbj(AddInSettingsProvider.enyn()));
        using (RegistryKey? key = InstanceHolder1398.cruc(Registry.CurrentUser, _registryPath, RegistryKeyPermissionCheck.ReadWriteSubTree)) {
          if (key != null) {
            // The non-short-circuit & runs both reads even when the first fails; if either value
            // is missing or unparsable the answer is true, so a first run always checks.
            if (!(StaticInstanceHolder071.cqbc(InstanceHolder0479.crmy(InstanceHolder1408.crue(key, StringResourceDecoder.Decrypt("", 57818))), ref lastCheckSlot) & StaticInstanceHolder071.cqbc(InstanceHolder0479.crmy(InstanceHolder1408.crue(key, StringResourceDecoder.Decrypt("", 59647))), ref lastCheckSucceeded))) {
              return true;
            }
            DateTime lastAttempt;
            DateTime dateTime;
            // Any flag other than 1, such as the 0 written by SaveLastCheckInfo, takes the
            // 30-minute fallback path instead of the configured period.
            if (lastCheckSucceeded != 1) {
              lastAttempt = SelfInstanceHolder333.fcme(lastCheckSlot);
              dateTime = SelfInstanceHolder334.fcmg(ref lastAttempt, _missingCheckFallbackMinutes);
            } else {
              lastAttempt = SelfInstanceHolder333.fcme(lastCheckSlot);
              dateTime = StaticInstanceHolder116.cqeo(ref lastAttempt, checkPeriod);
            }
            DateTime blockUntil = dateTime;
            return StaticInstanceHolder234.cqnq(SingletonHolder2335.cnxt(), blockUntil);
          }
        }
        // A key that cannot be opened yields false, unlike an unreadable value inside it, which
        // yields true.
        return false;
      }
    } catch {
      // Any exception, including one from reading the check period, leads to a check rather than
      // suppressing it.
      return true;
    }
  }

  public static async Task CheckForUpdatesAsync() {
    try {
      if (!SelfInstanceHolder353.fcns()) {
        return;
      }
      // Clearing before the await keeps HasFeed false for the whole download, so no caller treats
      // the previous feed as current.
      s_cachedDoc = null;
      s_cachedDoc = await SelfInstanceHolder354.fcnu();
      if (s_cachedDoc == null) {
        // A failed download is recorded with false through the same helper RefreshFeedStatus uses;
        // a successful one is left for RefreshFeedStatus to record.
        SelfInstanceHolder336.fcmk(false);
      }
    } catch (Exception ex) {
      SingletonHolder0384.cnit(ex, StringResourceDecoder.Decrypt("", 60123));
    }
  }

  public static void ClearFeedCache() {
    s_cachedDoc = null;
  }

  private static async Task<XmlDocument?> DownloadFeedAsync() {
    try {
      using HttpClient client = anhz.fapq();
      // The fetch and the XML load share the try, so network errors and malformed XML are both
      // logged and produce null.
      string xmlContent = await SelfInstanceHolder346.fcne(SelfInstanceHolder345.fcnc(client, _feedUrl), false);
      XmlDocument d = StaticHolder3852.daaq();
      StaticHolder3862.daas(d, xmlContent);
      return d;
    } catch (Exception ex) {
      SingletonHolder0384.cnit(ex, StringResourceDecoder.Decrypt("", 58552));
      return null;
    }
  }

  public static bool RefreshFeedStatus() {
    // The local copy keeps the null check and the helper call on the same instance even if the
    // cache is cleared meanwhile.
    XmlDocument? doc = s_cachedDoc;
    if (doc == null) {
      return false;
    }
    if (SelfInstanceHolder335.fcmi(doc)) {
      SelfInstanceHolder336.fcmk(true);
    } else {
      SelfInstanceHolder336.fcmk(false);
    }
    // True means a feed was present, not that parsing succeeded.
    return true;
  }

  private static bool ParseFeed(XmlDocument doc) {
    Version parsedVersion = null;
    if (doc == null) {
      return false;
    }
    string rootPath = StringResourceDecoder.Decrypt("", 61113);
    string familyPath = StringResourceDecoder.Decrypt("", 62239);
    string versionName = StringResourceDecoder.Decrypt("", 62081);
    string titleName = StringResourceDecoder.Decrypt("", 61288);
    string downloadName = StringResourceDecoder.Decrypt("", 58781);
    string evolutionName = StringResourceDecoder.Decrypt("", 61957);
    string tutorialName = StringResourceDecoder.Decrypt("", 57417);
    try {
      // When the root node is missing, the failure is reported and the stored fields stay
      // untouched.
      XmlNode products = SelfInstanceHolder338.fcmo(SelfInstanceHolder337.fcmm(doc), rootPath);
      if (products == null) {
        SingletonHolder1795.cntp(StringResourceDecoder.Decrypt("", 59095), Array.Empty<object>());
        return false;
      }
      IEnumerator enumerator = SelfInstanceHolder340.fcms(SelfInstanceHolder339.fcmq(products, familyPath));
      try {
        while (enumerator.MoveNext()) {
          XmlNode item = (XmlNode)enumerator.Current;
          XmlNode versionNode = SelfInstanceHolder338.fcmo(item, versionName);
          // A missing child node yields a null string rather than an exception.
          string version = ((versionNode != null) ? SelfInstanceHolder341.fcmu(versionNode) : null);
          XmlNode titleNode = SelfInstanceHolder338.fcmo(item, titleName);
          string title = ((titleNode != null) ? SelfInstanceHolder341.fcmu(titleNode) : null);
          XmlNode downloadNode = SelfInstanceHolder338.fcmo(item, downloadName);
          string download = ((downloadNode != null) ? SelfInstanceHolder341.fcmu(downloadNode) : null);
          XmlNode evoNode = SelfInstanceHolder338.fcmo(item, evolutionName);
          string evo = ((evoNode != null) ? SelfInstanceHolder341.fcmu(evoNode) : null);
          XmlNode tutorialNode = SelfInstanceHolder338.fcmo(item, tutorialName);
          string tut = ((tutorialNode != null) ? SelfInstanceHolder341.fcmu(tutorialNode) : null);
          // An entry needs a parsable version, a title and a download link, and must pass the
          // version comparison. Each qualifying entry overwrites the fields, so the last one in
          // document order wins, and missing evolution or tutorial links are stored as null.
          if (InstanceHolder4257.csqc(version, ref parsedVersion) && title != null && download != null && SelfInstanceHolder332.fcmc(parsedVersion, SingletonHolder3545.cohc())) {
            s_title = title;
            s_downloadLink = download;
            SelfInstanceHolder342.fcmw(parsedVersion);
            s_evolutionLink = evo;
            s_tutorialLink = tut;
          }
        }
      } finally {
        // Disposes the enumerator the way a foreach loop would.
        if (enumerator is IDisposable disposable) {
          disposable.Dispose();
        }
      }
      // True even when no entry qualified; earlier values then stay in place.
      return true;
    } catch (Exception ex) {
      SingletonHolder0384.cnit(ex, StringResourceDecoder.Decrypt("", 62162));
      return false;
    }
  }

  public static void SaveCachedVersion(Version productInformation) {
    try {
      lock(_registryLock) {
        using RegistryKey? key = InstanceHolder1398.cruc(Registry.CurrentUser, _registryPath, RegistryKeyPermissionCheck.ReadWriteSubTree);
        // A key that cannot be opened is skipped without logging; only exceptions are logged.
        if (key != null) {
          SingletonHolder3332.elsm(key, StringResourceDecoder.Decrypt("", 59486), productInformation);
        }
      }
    } catch (Exception ex) {
      SingletonHolder0384.cnit(ex, StringResourceDecoder.Decrypt("", 62756));
    }
  }

  private static int LocalDateTimeToSlot(DateTime localDt) {
    TimeSpan intervalSeconds = localDt - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Local);
    // The int cast applies to TotalSeconds before the division, so the slot is floored: 5,100
    // seconds after the local epoch gives slot 8.
    return (int)intervalSeconds.TotalSeconds / 600;
  }

  private static DateTime SlotToLocalDateTime(int slot) {
    DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Local);
    // Inverts LocalDateTimeToSlot only to slot precision: slot 8 gives 4,800 seconds, 01:20 after
    // the epoch, so a round trip can drop up to 599 seconds.
    return epoch.AddSeconds(slot * 10 * 60);
  }

  private static void SaveLastCheckInfo(bool succeeded) {
    try {
      lock(_registryLock) {
        using RegistryKey? key = InstanceHolder1398.cruc(Registry.CurrentUser, _registryPath, RegistryKeyPermissionCheck.ReadWriteSubTree);
        if (key == null) {
          return;
        }
        DateTime slotDt = SingletonHolder2335.cnxt();
        // Both values are written as DWORDs, and the success flag is 1 or 0 to match the != 1 test
        // in ShouldCheckForUpdate.
        InstanceHolder1808.crxg(key, StringResourceDecoder.Decrypt("", 60763), (object)SelfInstanceHolder343.fcmy(slotDt), RegistryValueKind.DWord);
        InstanceHolder1808.crxg(key, StringResourceDecoder.Decrypt("", 59350), (object)(succeeded ? 1 : 0), RegistryValueKind.DWord);
      }
    } catch (Exception ex) {
      SingletonHolder0384.cnit(ex, StringResourceDecoder.Decrypt("", 58109));
    }
  }

  static UpdateChecker() {
    _registryLock = StaticInstanceHolder246.cqoo();
    _feedUrl = SelfInstanceHolder344.fcna();
    string prefix = StringResourceDecoder.Decrypt("", 61375);
    string company = StringResourceDecoder.Decrypt("", 60616);
    string separator = StringResourceDecoder.Decrypt("", 57945);
    string product = StringResourceDecoder.Decrypt("", 63367);
    string versionSeparator = StringResourceDecoder.Decrypt("", 62406);
    // The literals 25 and 1 are interpolated as text between the decoded parts, so the key path
    // depends on them exactly as written.
    _baseKeyPath = $"{prefix}{company}{separator}{product}{separator}{25}{versionSeparator}{1}";
    _registryPath = SingletonHolder1515.cnrl(_baseKeyPath, StringResourceDecoder.Decrypt("", 62398));
  }
}
