/*
 * Collects validation messages, each tagged with an error or warning type, so callers can list the
 * message text or test whether a given type occurred. Blank messages are dropped when added.
 */
using System.Collections.Generic;
using System.Linq;
using SoldeVik.TelroDor.Validation;

#nullable disable

namespace SoldeVik.TelroDor.Core;

public sealed class SimpleValidationResult : IValidationResult
{
  /// <summary>
  /// Each tuple pairs message text with its type; insertion order is kept and duplicates are
  /// allowed.
  /// </summary>
  private readonly List<(string, ProjectErrorType)> errors = new List<(string, ProjectErrorType)>();
  private readonly List<(string, ProjectWarningType)> warnings = new List<(string, ProjectWarningType)>();

  /// <summary>
  /// Builds a new list on each call, so a sequence already obtained won't change when more errors
  /// are added.
  /// </summary>
  public IEnumerable<string> Errors => errors.Select(e => e.Item1).ToList();

  public IEnumerable<string> Warnings => warnings.Select(e => e.Item1).ToList();

  public bool HasErrors => errors.Any();

  public bool HasWarnings => warnings.Any();

  public void AddError(string error, ProjectErrorType type = ProjectErrorType.Unknown)
  {
    // Null, empty or whitespace-only text is ignored, so AddError("  ") leaves HasErrors false.
    if (string.IsNullOrWhiteSpace(error))
      return;
    errors.Add((error, type));
  }

  public bool HasError(ProjectErrorType type) => errors.Any(a => a.Item2 == type);

  public void AddWarning(string warning, ProjectWarningType type = ProjectWarningType.Unknown)
  {
    if (string.IsNullOrWhiteSpace(warning))
      return;
    warnings.Add((warning, type));
  }

  public bool HasWarning(ProjectWarningType type) => warnings.Any(a => a.Item2 == type);

  public IValidationResult Clone()
  {
    SimpleValidationResult validationResult = new SimpleValidationResult();
    // The clone gets its own lists, so adding to it leaves this result unchanged.
    validationResult.errors.AddRange(this.errors);
    validationResult.warnings.AddRange(this.warnings);
    return validationResult;
  }
}
