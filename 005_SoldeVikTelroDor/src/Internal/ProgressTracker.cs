/*
 * Reports progress and cancellation through either a reporter from the shared store or an ArcGIS
 * CancelableProgressor. Reads prefer the reporter and fall back to the progressor. Writes to the
 * range, position and step go to both, while the message goes only to the first one present. With
 * neither source, the tracker returns zeros and never reports cancellation.
 */
using System;
using System.Threading;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.Internal;

internal sealed class ProgressTracker : ICancelTracker, ICancellationSource, IDisposable
{
    private IProgressReporter? _reporter;
    private CancelableProgressor? _progressor;
    private CancellationToken _cancellationToken;
    private string? _message;
    private int _stepValue = 1;

    public ProgressTracker()
    {
        try
        {
            // If creating the reporter throws, the error is swallowed and _reporter stays null.
            // All members then fall back to the progressor.
            _reporter = XtSingleton<StoreHolder>.Instance.CreateProgressReporter();
        }
        catch { }
    }
    public ProgressTracker(CancelableProgressor progressor) : this()
    {
        _progressor = progressor;
    }

    public bool IsCancellationRequested
    {
        get
        {
            if (_reporter is not null)
                return _reporter.IsCancellationRequested;

            if (_progressor is not null)
                return _progressor.CancellationToken.IsCancellationRequested;

            return false;
        }
    }

    public string? Message
    {
        get => _message;
        set
        {
            if (_reporter is not null)
                _reporter.Message = value;
            else if (_progressor is not null)
                _progressor.Message = value;

            // The message is cached so it can still be read when no reporter or progressor is set.
            _message = value;
        }
    }

    public int MaxRange
    {
        get
        {
            if (_reporter is not null)
                return _reporter.MaxRange;

            return (_progressor is null) ? 0 : (int)_progressor.Max;
        }
        set
        {
            if (_reporter is not null)
                _reporter.MaxRange = value;

            if (_progressor is not null)
                _progressor.Max = (uint)value;
        }
    }

    public int Value
    {
        get
        {
            if (_reporter is not null)
                return _reporter.Value;

            return 0;
        }
        set
        {
            if (_reporter is not null)
                _reporter.Value = value;
        }
    }

    public int Position
    {
        get
        {
            if (_reporter is not null)
                return _reporter.Position;

            // With no reporter and no progressor, this returns Value, which is 0 in that case.
            return (_progressor is null) ? Value : (int)_progressor.Value;
        }
        set
        {
            if (_reporter is not null)
                _reporter.Position = value;

            if (_progressor is not null)
                _progressor.Value = (uint)value;
        }
    }

    public int StepValue
    {
        get
        {
            if (_reporter is not null)
                return _reporter.StepValue;

            return _stepValue;
        }
        set
        {
            if (_reporter is not null)
                _reporter.StepValue = value;

            // The local copy is what Step adds to the progressor when there is no reporter.
            _stepValue = value; 
        }
    }

    public CancellationToken Token
    {
        get
        {
            if (_progressor is null)
                return _cancellationToken;

            // Without a progressor, the stored token field is returned instead.
            return _progressor.CancellationToken;
        }
    }

    public void Dispose()
    {
        
    }

    public void ResetProgress()
    {
        if (_reporter is not null)
            _reporter.Reset();
    }

    public void RestartProgress()
    {
        if (_reporter is not null)
            _reporter.Reset();
    }

    /// <summary>
    /// Only the reporter is updated here; a progressor is left unchanged.
    /// </summary>
    public void SetProgress(int value, int max, int stepValue)
    {
        if (_reporter is not null)
        {
            _reporter.Value = value;
            _reporter.MaxRange = max;
            _reporter.StepValue = stepValue;
        }
    }

    public void ResetPosition()
    {
        if (_reporter is not null)
            _reporter.Position = 0;
    }

    public void ZeroPosition()
    {
        if (_reporter is not null)
            _reporter.Position = 0;
    }

    public void Step()
    {
        if (_reporter is not null)
            _reporter.Step();

        if (_progressor is not null)
            _progressor.Value += (uint)StepValue;
    }

    public void InitCancelTracker(long min, long max, long step)
    {
        // Values from the long arguments are truncated to int. The range is set before the
        // position, so min is placed inside the new max.
        StepValue = (int)step;
        MaxRange = (int)max;
        Position = (int)min;
    }

    public void SetPosition(long position)
    {
        Position = (int)position;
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
