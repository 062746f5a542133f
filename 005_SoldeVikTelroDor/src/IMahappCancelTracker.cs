/*
 * Progress and cancel contract: a min to max range advanced by StepValue, a write-only message,
 * and an indeterminate mode.
 */
namespace SoldeVik.TelroDor
{
  public interface IMahappCancelTracker
  {
    bool IsCanceled { get; }

    string Message { set; }

    void SetIndeterminate();

    int CurrentPosition { get; set; }

    int MinRange { get; set; }

    int MaxRange { get; set; }

    int StepValue { get; set; }

    void Step();
  }
}
