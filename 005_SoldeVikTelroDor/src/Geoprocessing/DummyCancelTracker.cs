/*
 * Cancel tracker with no display: it only stores range, step, position and message in properties,
 * and throws once cancellation has been flagged.
 */
using System;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Geoprocessing
{
  public sealed class DummyCancelTracker : ICancelTracker
  {
    public bool IsCancellationRequested { get; set; }
    public string Message { get; set; }
    public int MinRange { get; private set; }
    public int MaxRange { get; set; }
    public int StepInterval { get; private set; }
    public int Position { get; private set; }

    public void InitCancelTracker(long min, long max, long step)
    {
      MinRange = (int)min;
      MaxRange = (int)max;
      StepInterval = (int)step;
    }

    public void SetPosition(long position)
    {
      Position = (int)position;
    }

    public void Step()
    {
      // Position is not clamped to MaxRange; for example, after InitCancelTracker(0, 10, 5) and
      // SetPosition(0), three calls give 15.
      Position += StepInterval;
    }

    public void SetMessage(string message)
    {
      Message = message;
    }

    public void ThrowIfCancellationRequested()
    {
      // IsCancellationRequested has a public setter, so a caller sets it to true to make the next
      // check throw OperationCanceledException.
      if (IsCancellationRequested)
        throw new OperationCanceledException();
    }
  }
}
