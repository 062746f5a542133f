using System;

namespace SoldeVik.TelroDor.Tools.Statistics;

/// <summary>
/// One usage-statistics value of a component: set, increased, committed and written.
/// </summary>
public class StatisticsProperty
{
    public StatisticsProperty()
    {
    }

    public StatisticsProperty(StatisticsPropertyType propertyType)
    {
        PropertyType = propertyType;
    }

    public StatisticsPropertyType PropertyType { get; private set; }

    public object Value { get; private set; }

    public StatisticsPropertiesState State { get; private set; }

    public void SetValue(object value) => Value = value;

    public void IncreaseValue() => Value = Convert.ToInt64(Value ?? 0L) + 1;

    public void Commit() => State = StatisticsPropertiesState.Committed;

    public void Write() => State = StatisticsPropertiesState.Written;

    public virtual StatisticsProperty Clone()
    {
        var clone = new StatisticsProperty();
        CopyStatisticsPropertyFields(clone, this);
        return clone;
    }

    protected static void CopyStatisticsPropertyFields(StatisticsProperty target, StatisticsProperty source)
    {
        target.PropertyType = source.PropertyType;
        target.Value = source.Value;
        target.State = source.State;
    }
}
