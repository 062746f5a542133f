/*
 * Reports a hit once Delay has passed after IsHit starts a timer run, and can turn the hit off
 * again after a further Timeout. IsHit never waits: it starts a run when none is active and
 * returns the flag as it stands. Elapsed doubles as the interface's Changed event, so listeners
 * are told at each flip.
 */
using System;
using System.Threading.Tasks;
using System.Windows;

namespace SoldeVik.TelroDor.Internal;

internal sealed class DelayCondition : IHitTester
{
    private bool isHit;
    private bool isRunning;
    private TimeSpan delay;
    private TimeSpan timeout;

    public TimeSpan Delay
    {
        get => delay;
        set => delay = value;
    }

    public TimeSpan Timeout
    {
        get => timeout;
        set => timeout = value;
    }

    public bool IsHit(object objectUnderTest, DependencyObject relativeTo)
    {
        if (!isRunning)
        {
            // The task is not awaited, so the timer runs on while IsHit returns.
            RunAsync().ConfigureAwait(false);
        }

        return isHit;
    }

    private async Task RunAsync()
    {
        isRunning = true;
        await Task.Delay(Delay);
        isHit = true;
        Elapsed?.Invoke(this, EventArgs.Empty);

        // A zero Timeout keeps the hit on; otherwise, with Delay 2s and Timeout 5s, the hit lasts
        // from 2s to 7s after the run starts.
        if (Timeout != default)
        {
            await Task.Delay(Timeout);
            isHit = false;
            Elapsed?.Invoke(this, EventArgs.Empty);
        }

        // Clearing the flag lets the next IsHit call start a fresh cycle.
        isRunning = false;
    }

    public event EventHandler Elapsed;

    event EventHandler IHitTester.Changed
    {
        add => Elapsed += value;
        remove => Elapsed -= value;
    }

    public IHitTester Clone(bool deep = false)
    {
        var arcProConditionClass = new DelayCondition();
        arcProConditionClass.Delay = Delay;
        arcProConditionClass.Timeout = Timeout;
        return arcProConditionClass;
    }

    public void Clear()
    {
        Elapsed = null;
    }
}
