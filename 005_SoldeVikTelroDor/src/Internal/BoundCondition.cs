/*
 * Tracks a hit state driven by two named events on a target object: the event named by
 * PrimaryValue turns the hit on, the one named by SecondaryValue turns it off, and each raises
 * Changed. Subscriptions are made lazily when IsHit first sees a new relativeTo, which also resets
 * the state to false. Later calls with the same object return the cached state. Clear unsubscribes
 * from the current target and drops Changed listeners.
 */
using System;
using System.Reflection;
using System.Windows;

namespace SoldeVik.TelroDor.Internal;

internal sealed class BoundCondition : IHitTester
{
    /// <summary>
    /// Property names looked up by reflection on the incoming event args; a matching property is
    /// set to true, and args types without it are left untouched.
    /// </summary>
    private const string SourceFlagPropertyName = "SOURCE_FLAG_PROPERTY_PLACEHOLDER";
    private const string TargetFlagPropertyName = "TARGET_FLAG_PROPERTY_PLACEHOLDER";

    /// <summary>
    /// Cached answer for IsHit while target stays the same; only the two handlers change it after
    /// subscription.
    /// </summary>
    private bool isHit;
    private DependencyObject target;
    private string primaryValue;
    private string secondaryValue;
    private bool isRequired;
    private bool isInverted;

    internal void OnSourceChanged(object sender, EventArgs e)
    {
        isHit = true;
        // With IsRequired on, the source event's args get their flag property set to true before
        // listeners hear Changed.
        if (IsRequired)
        {
            PropertyInfo property = e.GetType().GetProperty(SourceFlagPropertyName);
            if (property != null)
            {
                property.SetValue(e, true, null);
            }
        }

        Changed?.Invoke(this, EventArgs.Empty);
    }

    internal void OnTargetChanged(object sender, EventArgs e)
    {
        isHit = false;
        if (IsInverted)
        {
            PropertyInfo property = e.GetType().GetProperty(TargetFlagPropertyName);
            if (property != null)
            {
                property.SetValue(e, true, null);
            }
        }

        Changed?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// An empty event name skips that subscription, so a condition with only PrimaryValue never
    /// turns itself off.
    /// </summary>
    private void Attach()
    {
        if (!string.IsNullOrEmpty(PrimaryValue))
        {
            CreationFactory.Subscribe(target, PrimaryValue, OnSourceChanged);
        }
        if (!string.IsNullOrEmpty(SecondaryValue))
        {
            CreationFactory.Subscribe(target, SecondaryValue, OnTargetChanged);
        }
    }

    public string PrimaryValue
    {
        get => primaryValue;
        set => primaryValue = value;
    }

    public string SecondaryValue
    {
        get => secondaryValue;
        set => secondaryValue = value;
    }

    public bool IsRequired
    {
        get => isRequired;
        set => isRequired = value;
    }

    public bool IsInverted
    {
        get => isInverted;
        set => isInverted = value;
    }

    public bool IsHit(object objectUnderTest, DependencyObject relativeTo)
    {
        // With no source event there is nothing to wait for, so every object counts as a hit.
        if (string.IsNullOrEmpty(PrimaryValue))
        {
            return true;
        }

        if (target == relativeTo)
        {
            return isHit;
        }

        // A different relativeTo becomes the new target and, if non-null, is subscribed; the state
        // restarts at false until the source event fires.
        target = relativeTo;
        if (relativeTo != null)
        {
            Attach();
        }

        isHit = false;
        return isHit;
    }

    public event EventHandler Changed;

    public IHitTester Clone(bool deep = false)
    {
        var arcProConditionClass = new BoundCondition();
        arcProConditionClass.PrimaryValue = PrimaryValue;
        arcProConditionClass.SecondaryValue = SecondaryValue;
        return arcProConditionClass;
    }

    public void Clear()
    {
        Changed = null;
        if (!string.IsNullOrEmpty(PrimaryValue) && target != null)
        {
            CreationFactory.Unsubscribe(target, PrimaryValue, OnSourceChanged);
        }
        if (!string.IsNullOrEmpty(SecondaryValue) && target != null)
        {
            CreationFactory.Unsubscribe(target, SecondaryValue, OnTargetChanged);
        }
        // With target null, the next IsHit call subscribes again and starts from false.
        target = null;
    }
}
