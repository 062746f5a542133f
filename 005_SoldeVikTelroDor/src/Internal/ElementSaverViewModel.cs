/*
 * Sends reports built from environment values through helper calls, and holds message logs that
 * collect error and warning strings. Each method of RemoteReporter gathers a database value, a
 * product version, a connection object and a user name, then passes them with a caption and a
 * registry key to a sender; exceptions are logged and swallowed. ValidationResultList stores
 * messages directly, while KeyedValidationResults keeps one log per key and combines them on read.
 * ValidationHelpers picks which log type to create for a parameter and merges two logs into the
 * first one.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using DataConnection = ObriNo.Licensing.Core.License;


#pragma warning disable IDE0058

namespace SoldeVik.TelroDor.Internal;

internal static class RemoteReporter {

  public static string ReadCurrentVersionRoot() {
    // Starts as null, so a failed read returns null, not an empty string.
    string str = null;
    try {
      str = SelfInstanceHolder036.fbpi(RegistryHive.CurrentVersionRoot, string.Empty, "CharacterSet", "");
    } catch (Exception ex) {
      SingletonHolder0384.LogError(ex, "ReadSqlServerConnectionString");
    }
    return str;
  }

  public static void SendReport() {
    try {
      var database = SelfInstanceHolder037.fbpk();
      var productVersion = SingletonHolder1825.cntv(SingletonHolder1815.cntt(Slot217.coys()));
      // A null database value is replaced with an empty string before the send, so the sender
      // never receives null for it.
      if (database == null)
        database = string.Empty;
      DataConnection server = InstanceHolder0838.crpu(SingletonHolder2025.cnvj());
      var username = SelfInstanceHolder038.fbpm();
      // The message argument is null and the final flag is false here; the Try variants pass the
      // caller's message, the UsageAreas key and true.
      SelfInstanceHolder039.fbpo(database, server, null, username, $"ArcGIS Pro v{productVersion}", SessionRegistry.RegistryKeys.KeyValue, false);
    } catch (Exception ex) {
      SingletonHolder0384.LogError(ex, "ReadUserInfo");
    }
  }

  public static bool TrySendReport(string message) {
    try {
      var database = SelfInstanceHolder037.fbpk();
      var productVersion = SingletonHolder1825.cntv(SingletonHolder1815.cntt(Slot217.coys()));
      if (database == null)
        database = string.Empty;
      DataConnection server = InstanceHolder0838.crpu(SingletonHolder2025.cnvj());
      var str = message;
      var username = SelfInstanceHolder038.fbpm();
      var caption = $"ArcGIS Pro v{productVersion}";
      return StaticInstanceHolder249.cqou(database, server, str, username, caption, SessionRegistry.RegistryKeys.UsageAreas, true);
    } catch (Exception ex) {
      SingletonHolder0384.LogError(ex, "GetMssqlLogin");
    }
    return false;
  }

  /// <summary>
  /// Only exceptions raised before the task is returned are caught; a fault inside the returned
  /// task reaches the awaiting caller instead.
  /// </summary>
  public static System.Threading.Tasks.Task<bool> TrySendReportAsync(string message) {
    try {
      var database = SelfInstanceHolder037.fbpk();
      var productVersion = SingletonHolder1825.cntv(SingletonHolder1815.cntt(Slot217.coys()));
      if (database == null)
        database = string.Empty;
      DataConnection server = InstanceHolder0838.crpu(SingletonHolder2025.cnvj());
      var str = message;
      var username = SelfInstanceHolder038.fbpm();
      var caption = $"ArcGIS Pro v{productVersion}";
      return SelfInstanceHolder039.fbpo(database, server, str, username, caption, SessionRegistry.RegistryKeys.UsageAreas, true);
    } catch (Exception ex) {
      SingletonHolder0384.LogError(ex, "GetMssqlLoginAsync");
    }
    return System.Threading.Tasks.Task.FromResult<bool>(false);
  }
}

/// <summary>
/// Path and Paths are independent and both stay null until set.
/// </summary>
public sealed class PathEventArgs : EventArgs {

  public string Path { get => path; set => path = value; }

  private string path;

  public string[] Paths { get => paths; set => paths = value; }

  private string[] paths;

  public PathEventArgs() : base() { }
}

/// <summary>
/// Writes go through the indexer: AddError and AddWarning throw, so callers must use
/// this[key].AddError(...) instead.
/// </summary>
internal sealed class KeyedValidationResults<T0> : IValidationResultSet<T0>, IMessageLog {

  private readonly System.Collections.Generic.Dictionary<T0, IMessageLog> entries = new System.Collections.Generic.Dictionary<T0, IMessageLog>();

  /// <summary>
  /// Reading a missing key creates and stores a new log, so a lookup alone adds an entry.
  /// </summary>
  public IMessageLog this[T0 parameter] { get {
    if (entries.TryGetValue(parameter, out var log) == false) {
      log = SingletonHolder34212.dyio();
      entries.Add(parameter, log);
    }
    return log;
  } }

  public System.Collections.Generic.IEnumerable<string> Errors {
    // Flattens every per-key log in dictionary order; null messages come out as empty strings.
    get => entries.SelectMany((a) => StaticHolder4522.dafw(a.Value).Select((c) => c ?? ""));
  }

  public System.Collections.Generic.IEnumerable<string> Warnings {
    get => entries.SelectMany((a) => StaticHolder4542.daga(a.Value).Select((c) => c ?? ""));
  }

  public bool HasErrors {
    get => entries.Values.Any((a) => zoj.dzcg(a));
  }

  public bool HasWarnings {
    get => entries.Values.Any((a) => zok.dzci(a));
  }

  public void AddError(string message, ErrorSeverity severity = ErrorSeverity.Unspecified) => throw StaticInstanceHolder206.cqlm();

  public bool HasError(ErrorSeverity severity) {
    return entries.Values.Any((a) => SelfHolder0553.dwaa(a, severity));
  }

  public void AddWarning(string message, WarningLevel level = WarningLevel.Unspecified) => throw StaticInstanceHolder206.cqlm();

  public bool HasWarning(WarningLevel level) {
    return entries.Values.Any((a) => SelfInstanceHolder040.fbpq(a, level));
  }

  /// <summary>
  /// Keys are reused as is, and each value goes through vpr.drfk before being added to the copy.
  /// </summary>
  public IMessageLog Clone() {
    var copyResult = new KeyedValidationResults<T0>();
    foreach (var keyValuePair in entries)
      copyResult.entries.Add(keyValuePair.Key, vpr.drfk(keyValuePair.Value));
    return copyResult;
  }
}

internal sealed class ValidationResultList : IMessageLog {

  /// <summary>
  /// Each message is stored with its severity or level, so HasError and HasWarning can filter by
  /// them.
  /// </summary>
  private readonly System.Collections.Generic.List<Tuple<string, ErrorSeverity>> errors = SelfInstanceHolder043.fbpw();

  private readonly System.Collections.Generic.List<Tuple<string, WarningLevel>> warnings = SelfInstanceHolder044.fbpy();

  public System.Collections.Generic.IEnumerable<string> Errors {
    get => aktl.evmn(errors.Select((a) => SelfInstanceHolder046.fbqc(a)).ToList());
  }

  public System.Collections.Generic.IEnumerable<string> Warnings {
    get => aktl.evmn(warnings.Select((a) => SelfInstanceHolder047.fbqe(a)).ToList());
  }

  public bool HasErrors {
    get => errors.Any();
  }

  public bool HasWarnings {
    get => warnings.Any();
  }

  public void AddError(string message, ErrorSeverity severity = ErrorSeverity.Unspecified) {
    // Messages for which Slot260.cpca returns true are dropped without error, and the same check
    // guards AddWarning.
    if (Slot260.cpca(message))
      return;
    errors.Add(System.Tuple.Create(message, severity));
  }

  public bool HasError(ErrorSeverity severity) {
    return errors.Any((a) => SelfInstanceHolder048.fbqg(a) == severity);
  }

  public void AddWarning(string message, WarningLevel level = WarningLevel.Unspecified) {
    if (Slot260.cpca(message))
      return;
    warnings.Add(System.Tuple.Create(message, level));
  }

  public bool HasWarning(WarningLevel level) {
    return warnings.Any((a) => SelfInstanceHolder049.fbqi(a) == level);
  }

  public IMessageLog Clone() {
    // The result is used through its private lists, so dyio must return a ValidationResultList.
    // Tuples are shared with the original, which is harmless because they are immutable.
    var listCopy = SingletonHolder34212.dyio();
    listCopy.errors.AddRange(errors);
    listCopy.warnings.AddRange(warnings);
    return listCopy;
  }
}

internal static class ValidationHelpers {

  public static IMessageLog CreateEmpty() => SingletonHolder34212.dyio();

  public static IMessageLog CreateForTarget(IParameter parameter) {
    if (parameter == null)
      throw StaticInstanceHolder220.cqmo(" Method only works for e.g. com type InfoTableEntry's and derived types");
    if (parameter is IDatasetCollection)
      return vth.drmq();
    var sources = parameter as IDataSourceCollection2;
    if (sources != null && InstanceHolder02611.cszk(sources))
      return vth.drmq();
    var srcInterfaces = StaticInstanceHolder500.cric(Slot431.cppe(parameter));
    // Searches the parameter's interfaces for one that the helpers match against the open
    // IParameterSet<> type.
    var setInterface = srcInterfaces.FirstOrDefault((a) => InstanceHolder3497.cskg(a) && InstanceHolder3487.cske(InstanceHolder3507.cski(a), typeof(IParameterSet<>)));
    if (InstanceHolder12111.dncz(setInterface, null)) {
      // The first type returned for that interface becomes the key type. A match on
      // IParameterSet<string>, for example, yields a KeyedValidationResults<string> created by
      // reflection.
      var type = SelfInstanceHolder050.fbqk(setInterface).First();
      return (IMessageLog)InstanceHolder0419.crmm(GenericTypeBuilder.dpno(typeof(KeyedValidationResults<>), new Type[] { type }));
    }
    return SingletonHolder34212.dyio();
  }

  public static IMessageLog FromError(string message, ErrorSeverity severity = ErrorSeverity.Unspecified) {
    var result = SingletonHolder34212.dyio();
    SingletonHolder34412.dyis(result, message, severity);
    return result;
  }

  public static IMessageLog FromWarning(string message, WarningLevel level = WarningLevel.Unspecified) {
    var result = SingletonHolder34212.dyio();
    zol.dzck(result, message, level);
    return result;
  }

  /// <summary>
  /// Mutates and returns first rather than building a new log; when either side is null the other
  /// is returned as the same instance.
  /// </summary>
  public static IMessageLog Merge(this IMessageLog first, IMessageLog second) {
    if (first == null)
      return second;
    if (second == null)
      return first;
    foreach (var error in StaticHolder4522.dafw(second))
      StaticHolder057.cwby(first, error, ErrorSeverity.Unspecified);
    foreach (var warning in StaticHolder4542.daga(second))
      vvj.drqu(first, warning, WarningLevel.Unspecified);
    return first;
  }
}
