/*
 * Models a range domain definition that holds a current minimum and maximum next to baseline
 * copies, plus a small holder pairing a code and name with a list of fields. Every incoming value
 * passes through InstanceHolder1743.epdh, which reports success and returns a converted value
 * through its ref argument; only converted values are stored or compared. Ordering checks use
 * SingletonHolder0156.cxli, and the code tests its result against zero. Baselines come from the
 * constructor, are refreshed by CaptureDefaults and are cleared by ResetState.
 */
using ArcGIS.Desktop.Mapping;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Framework;
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Editing;
using ArcGIS.Desktop.Core.Events;
using ArcGIS.Desktop.GeoProcessing;
using ArcGIS.Desktop.Layouts;
using System;
using System.Collections.Generic;
using ArcGIS.Desktop.Framework.Dialogs;

namespace SoldeVik.TelroDor.Internal;

internal sealed class RangeDomainImpl : DomainDefinition
{
    /// <summary>
    /// The baseline pair is what IsModified compares against and what RestoreOriginals writes back.
    /// </summary>
    private global::System.Object originalMinValue;
    private global::System.Object originalMaxValue;
    private global::System.Object minValue;
    private global::System.Object maxValue;

    public RangeDomainImpl()
        : base(global::SoldeVik.TelroDor.Enums.DomainType.Range)
    {
        // epfr is called twice: originalMinValue and maxValue share the first result, and
        // originalMaxValue and minValue share the second.
        originalMinValue = InstanceHolder1903.epfr(this);
        maxValue = originalMinValue;
        originalMaxValue = InstanceHolder1903.epfr(this);
        minValue = originalMaxValue;
        InstanceHolder1513.epbn(this, null);
        InstanceHolder1523.epbp(this, null);
        InstanceHolder1533.epbr(this, global::SoldeVik.TelroDor.Enums.DomainSplitPolicy.DefaultValue);
        InstanceHolder1543.epbt(this, global::SoldeVik.TelroDor.Enums.DomainMergePolicy.DefaultValue);
        InstanceHolder1553.epbv(this, false);
    }

    /// <summary>
    /// Chains to the parameterless constructor so every field has a default before the RangeDomain
    /// values overwrite them; epbv then gets true, where the default constructor passed false.
    /// </summary>
    public RangeDomainImpl(global::ArcGIS.Core.Data.RangeDomain rangeDomain)
        : this()
    {
        global::System.Object converted = null;
        InstanceHolder1553.epbv(this, true);
        InstanceHolder1573.epbz(this, InstanceHolder1563.epbx(FieldCodeReader.eczq(rangeDomain)));
        InstanceHolder1583.epcb(this, FieldSubtypeReader.eddi(rangeDomain));
        InstanceHolder1513.epbn(this, InstanceHolder1593.epcd(this));
        InstanceHolder1603.epcf(this, InstanceHolder0342.edja(rangeDomain));
        InstanceHolder1523.epbp(this, InstanceHolder1613.epch(this));
        // The split and merge policies are assigned through their properties and then passed to
        // epbr and epbt with values read back from this instance, so the order of each pair
        // matters.
        DefaultSplitPolicy = InstanceHolder1633.epcl(InstanceHolder1623.epcj(rangeDomain));
        InstanceHolder1533.epbr(this, InstanceHolder1653.epcp(this));
        DefaultMergePolicy = InstanceHolder1673.epct(InstanceHolder1663.epcr(rangeDomain));
        InstanceHolder1543.epbt(this, InstanceHolder1693.epcx(this));
        // If the minimum fails to convert, nothing is stored and originalMinValue keeps the
        // default constructor's value; the maximum is handled the same way.
        if (InstanceHolder1743.epdh(this, InstanceHolder0564.epnb(rangeDomain), ref converted))
        {
            InstanceHolder1594.epuz(this, converted);
            originalMinValue = InstanceHolder1604.epvb(this);
        }
        if (InstanceHolder1743.epdh(this, InstanceHolder0574.epnd(rangeDomain), ref converted))
        {
            InstanceHolder1614.epvd(this, converted);
            originalMaxValue = InstanceHolder1624.epvf(this);
        }
    }


    public global::System.Object MinValue
    {
        get
        {
            return minValue;
        }
        set
        {
            // When conversion fails, minValue keeps its old value and the raw value goes to
            // VerifyValueType instead.
            global::System.Object converted = null;
            if (InstanceHolder1743.epdh(this, value, ref converted))
            {
                minValue = converted;
            }
            else
            {
                VerifyValueType(value);
            }
        }
    }


    public global::System.Object MaxValue
    {
        get
        {
            return maxValue;
        }
        set
        {
            // Same rule as MinValue: a failed conversion leaves maxValue unchanged and hands the
            // raw value to VerifyValueType.
            global::System.Object converted = null;
            if (InstanceHolder1743.epdh(this, value, ref converted))
            {
                maxValue = converted;
            }
            else
            {
                VerifyValueType(value);
            }
        }
    }


    /// <summary>
    /// Checks in order: base state, then each baseline. A baseline that no longer converts, such as
    /// the null left by ResetState, counts as modified.
    /// </summary>
    public override global::System.Boolean IsModified()
    {
        global::System.Object originalMin = null;
        global::System.Object originalMax = null;
        if (base.IsModified())
        {
            return true;
        }
        if (!InstanceHolder1743.epdh(this, originalMinValue, ref originalMin))
        {
            return true;
        }
        if (SingletonHolder0156.cxli(InstanceHolder1853.epex(this), InstanceHolder1604.epvb(this), originalMin) != 0)
        {
            return true;
        }
        if (!InstanceHolder1743.epdh(this, originalMaxValue, ref originalMax))
        {
            return true;
        }
        return SingletonHolder0156.cxli(InstanceHolder1853.epex(this), InstanceHolder1624.epvf(this), originalMax) != 0;
    }

    public override void RestoreOriginals()
    {
        // Nothing is restored unless epez returns true for this instance.
        if (InstanceHolder1863.epez(this))
        {
            base.RestoreOriginals();
            InstanceHolder1594.epuz(this, originalMinValue);
            InstanceHolder1614.epvd(this, originalMaxValue);
        }
    }

    public override void ResetState()
    {
        base.ResetState();
        originalMinValue = null;
        originalMaxValue = null;
    }

    /// <summary>
    /// Both bounds are inclusive: a value comparing equal to minValue or maxValue passes, one below
    /// minValue or above maxValue fails, and one that does not convert fails before any comparison.
    /// </summary>
    public override global::System.Boolean IsValidValue(global::System.Object value)
    {
        global::System.Object converted = null;
        if (!InstanceHolder1743.epdh(this, value, ref converted))
        {
            return false;
        }
        if (SingletonHolder0156.cxli(InstanceHolder1853.epex(this), converted, minValue) < 0)
        {
            return false;
        }
        return SingletonHolder0156.cxli(InstanceHolder1853.epex(this), converted, maxValue) <= 0;
    }

    protected override void InitializeDefaults()
    {
        base.InitializeDefaults();
        // Either bound whose type no longer matches is replaced with a fresh epfr value, while a
        // matching bound is kept.
        if (!IsTypeCodeMatch(minValue))
        {
            minValue = InstanceHolder1903.epfr(this);
        }
        if (!IsTypeCodeMatch(maxValue))
        {
            maxValue = InstanceHolder1903.epfr(this);
        }
    }

    public override global::System.Boolean IsValidFieldType(global::SoldeVik.TelroDor.Enums.DomainFieldType fieldType)
    {
        // Accepts whatever the base class accepts except String fields.
        return base.IsValidFieldType(fieldType)
            && fieldType != global::SoldeVik.TelroDor.Enums.DomainFieldType.String;
    }

    public override global::System.Boolean IsValidMergePolicy(
        global::SoldeVik.TelroDor.Enums.DomainMergePolicy policy)
    {
        // Numeric values 0 and 1 fall through to the epvl check; any other value, for example 2,
        // is valid only if it equals DefaultValue.
        if ((global::System.Int32)policy < 0 || (global::System.Int32)policy > 1)
        {
            return policy == global::SoldeVik.TelroDor.Enums.DomainMergePolicy.DefaultValue;
        }
        return !InstanceHolder1654.epvl(InstanceHolder0054.epjd(this));
    }


    public override global::System.Boolean IsValidSplitPolicy(global::SoldeVik.TelroDor.Enums.DomainSplitPolicy policy)
    {
        // Values 1 and 2 are accepted outright, 0 depends on the epvl check, and every other value
        // is rejected.
        if ((global::System.Int32)policy != 0)
        {
            return (global::System.Int32)policy >= 1 && (global::System.Int32)policy <= 2;
        }
        return !InstanceHolder1654.epvl(InstanceHolder0054.epjd(this));
    }

    /// <summary>
    /// Sets the baselines to the values epvb and epvf return, so a later IsModified measures
    /// changes from this point.
    /// </summary>
    public void CaptureDefaults()
    {
        originalMinValue = InstanceHolder1604.epvb(this);
        originalMaxValue = InstanceHolder1624.epvf(this);
    }

    /// <summary>
    /// Builds the pair by passing the epvb and epvf values through cxku in min, max order.
    /// </summary>
    public global::System.ValueTuple<global::System.String, global::System.String> GetDefaultStringPair()
    {
        return new global::System.ValueTuple<global::System.String, global::System.String>(
            SingletonHolder0086.cxku(InstanceHolder1604.epvb(this)),
            SingletonHolder0086.cxku(InstanceHolder1624.epvf(this)));
    }
}

/// <summary>
/// Holds a code, a name and a field list; the constructor sets code and name through helper calls,
/// not by assigning the fields directly.
/// </summary>
public sealed class DomainInfo
{
    private global::System.Int32 code;
    private global::System.String name;
    private readonly global::System.Collections.Generic.List<global::SoldeVik.TelroDor.Tools.DomainManager.Field>
        fields = InstanceHolder1993.epgn();

    public DomainInfo(global::System.Int32 code, global::System.String name)
    {
        InstanceHolder1664.epvn(this, code);
        InstanceHolder1674.epvp(this, name);
    }

    public global::System.Int32 Code
    {
        get
        {
            return code;
        }
        set
        {
            code = value;
        }
    }

    public global::System.String Name
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
        }
    }

    /// <summary>
    /// No setter exists, so callers add or remove fields in place on the list created at
    /// construction.
    /// </summary>
    public global::System.Collections.Generic.List<global::SoldeVik.TelroDor.Tools.DomainManager.Field> Fields
    {
        get
        {
            return fields;
        }
    }
}
