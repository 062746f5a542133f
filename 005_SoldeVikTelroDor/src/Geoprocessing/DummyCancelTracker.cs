using System;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Geoprocessing
{
  public sealed class DummyCancelTracker : ICancelTracker
  {
    public bool IsCancellationRequested { get; set; }
    public string Message { get; set; }
    public int MinRange { get; private set; }
    public int MaxRange { get; private set; }
    public int StepInterval { get; private set; }
    public int Position { get; private set; }

    public void InitCancelTracker(int min, int max, int step)
    {
      MinRange = min;
      MaxRange = max;
      StepInterval = step;
    }

    public void SetPosition(int position)
    {
      Position = position;
    }

    public void Step()
    {
      Position += StepInterval;
    }

    public void SetMessage(string message)
    {
      Message = message;
    }

    public void ThrowIfCancellationRequested()
    {
      if (IsCancellationRequested)
        throw new OperationCanceledException();
    }
  }
}
