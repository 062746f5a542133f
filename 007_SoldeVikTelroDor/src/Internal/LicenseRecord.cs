using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A licence record read from the licence store, as the validator evaluates it.
/// </summary>
public partial class LicenseRecord
{
    /// <summary>Whether or how: the licence is a trial.</summary>
    public bool IsTrial { get; set; }

    /// <summary>Whether or how: days left on the licence.</summary>
    public int DaysLeft { get; set; }

    /// <summary>Whether or how: the licence is a subscription.</summary>
    public bool IsSubscription { get; set; }

    /// <summary>Whether or how: when the licence expires.</summary>
    public DateTime? ExpirationDate { get; set; }

    /// <summary>Whether or how: days left until the expiration date.</summary>
    public int ExpiryDaysLeft { get; set; }

    /// <summary>Whether or how: the licence is perpetual.</summary>
    public bool IsPerpetual { get; set; }

    /// <summary>Whether or how: the licence has no time limit.</summary>
    public bool IsUnlimited { get; set; }

    /// <summary>Whether or how: the trial runs for a limited time.</summary>
    public bool TrialLimited { get; set; }

    /// <summary>Whether or how: the subscription runs for a limited time.</summary>
    public bool SubscriptionLimited { get; set; }

    /// <summary>Whether or how: the perpetual licence has a limited grace time.</summary>
    public bool PerpetualLimited { get; set; }
}
