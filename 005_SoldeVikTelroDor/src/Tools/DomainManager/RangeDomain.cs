/*
 * Keeps a range domain's current minimum and maximum beside the originals loaded from the
 * geodatabase. Both setters convert a value before storing it. DoesNeedSave compares the current
 * bounds with the re-converted originals, and Reset copies the originals back. ApplyRangeValues
 * and DropOriginalState replace that baseline. String fields are not supported, and date fields
 * refuse the arithmetic merge and split policies.
 */
namespace SoldeVik.TelroDor.Tools.DomainManager;

using ArcGIS.Core.Data;
using SoldeVik.TelroDor.Enums;

public sealed class RangeDomain : Domain
{
    /// <summary>
    /// These are the baseline bounds, as loaded or last applied.
    /// </summary>
    private object m_OriginalMax;
    private object m_OriginalMin;

    private object m_RangeMax;
    private object m_RangeMin;

    public RangeDomain() : base(DomainType.Range)
    {
        m_RangeMax = m_OriginalMax = this.DefaultValue;
        m_RangeMin = m_OriginalMin = this.DefaultValue;
    }

    /// <summary>
    /// FieldType is assigned before either bound is read. A bound that fails ConvertValue keeps
    /// DefaultValue as both its current and original value.
    /// </summary>
    public RangeDomain(ArcGIS.Core.Data.RangeDomain esriDomain) : this()
    {
        IsExisting = true;
        FieldType = ConvertFieldType(esriDomain.GetFieldType());
        Name = OriginalName = esriDomain.GetName();
        Description = OriginalDescription = esriDomain.GetDescription();

        if (ConvertValue(esriDomain.GetMaxValue(), out var parsedValue))
        {
            MaxValue = m_OriginalMax = parsedValue;
        }

        if (ConvertValue(esriDomain.GetMinValue(), out parsedValue))
        {
            MinValue = m_OriginalMin = parsedValue;
        }
    }

    /// <summary>Gets or sets the minimum value for the range.</summary>
    /// <value>The minimum value for the range.</value>
    public object MinValue
    {
        get => m_RangeMin;
        set
        {
            // Only a converted value is stored. Otherwise the stored minimum stays as it was and
            // InvalidValue receives the raw input.
            if (ConvertValue(value, out var parsedValue))
            {
                m_RangeMin = parsedValue;
            }
            else
            {
                this.InvalidValue(value);
            }
        }
    }

    /// <summary>Gets or sets the maximum value for the range.</summary>
    /// <value>The maximum value for the range.</value>
    public object MaxValue
    {
        get => m_RangeMax;
        set
        {
            if (ConvertValue(value, out var parsedValue))
            {
                m_RangeMax = parsedValue;
            }
            else
            {
                this.InvalidValue(value);
            }
        }
    }

    public override bool DoesNeedSave()
    {
        if (base.DoesNeedSave())
        {
            return true;
        }

        // Originals are converted again before the comparison, so an original that fails
        // conversion counts as a change.
        if (!this.ConvertValue(this.m_OriginalMin, out var convOriginal) ||
            Domain.Compare(this.GetFieldType(), this.m_RangeMin, convOriginal) != 0)
        {
            return true;
        }

        return !this.ConvertValue(this.m_OriginalMax, out convOriginal) ||
               Domain.Compare(this.GetFieldType(), this.m_RangeMax, convOriginal) != 0;
    }

    public override void Reset()
    {
        // A clean domain is left as it is. A dirty one restores its bounds through the setters, so
        // the originals go through conversion again.
        if (!this.IsDirty)
        {
            return;
        }

        base.Reset();

        MaxValue = m_OriginalMax;
        MinValue = m_OriginalMin;
    }

    public override void DropOriginalState()
    {
        base.DropOriginalState();

        m_OriginalMax = null;
        m_OriginalMin = null;
    }

    /// <summary>
    /// Bounds are inclusive. With a range of 1 to 10, the value 10 passes both comparisons and 11
    /// fails the upper one. Input that fails conversion is never a member.
    /// </summary>
    public override bool MemberOf(object value)
    {
        if (this.ConvertValue(value, out var convValue))
        {
            if (Domain.Compare(this.GetFieldType(), convValue, m_RangeMin) >= 0)
            {
                return Domain.Compare(this.GetFieldType(), convValue, m_RangeMax) <= 0;
            }
        }

        return false;
    }

    protected override void FieldTypeChanged()
    {
        base.FieldTypeChanged();

        // A bound that no longer converts under the new field type falls back to DefaultValue, and
        // a convertible one is kept as stored.
        if (!this.ConvertValue(m_RangeMin))
        {
            m_RangeMin = this.DefaultValue;
        }

        if (!this.ConvertValue(m_RangeMax))
        {
            m_RangeMax = this.DefaultValue;
        }
    }

    public override bool IsFieldTypeSupported(DomainFieldType fieldType)
    {
        return base.IsFieldTypeSupported(fieldType) && fieldType != DomainFieldType.String;
    }

    public override bool IsMergePolicySupported(DomainMergePolicy mergePolicy)
    {
        // Sum and average are refused for date fields, and any policy not listed here returns
        // false.
        switch (mergePolicy)
        {
            case DomainMergePolicy.SumValues:
            case DomainMergePolicy.AverageValues:
                return this.GetFieldType() != DomainFieldType.Date;
            case DomainMergePolicy.DefaultValue:
                return true;
        }

        return false;
    }

    public override bool IsSplitPolicySupported(DomainSplitPolicy splitPolicy)
    {
        switch (splitPolicy)
        {
            case DomainSplitPolicy.DefaultValue:
            case DomainSplitPolicy.DuplicateValues:
                return true;
            // As with merging, Divide is refused for date fields.
            case DomainSplitPolicy.Divide:
                return this.GetFieldType() != DomainFieldType.Date;
        }

        return false;
    }

    /// <summary>
    /// Makes the current bounds the new baseline, so DoesNeedSave stops treating the bounds as
    /// changed while they still convert.
    /// </summary>
    public void ApplyRangeValues()
    {
        this.m_OriginalMax = this.m_RangeMax;
        this.m_OriginalMin = this.m_RangeMin;
    }
}
