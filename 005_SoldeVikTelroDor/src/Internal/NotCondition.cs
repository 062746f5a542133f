/*
 * Inverts one child condition and re-raises the child's Changed events as its own. Setting
 * SubCondition unhooks and clears any previous child before hooking the new one, so only the
 * current child reaches Changed here. With no child, IsHit returns false. The ContentProperty
 * attribute lets XAML content supply the child.
 */
using System;
using System.Windows;
using System.Windows.Markup;

namespace SoldeVik.TelroDor.Internal;

[ContentProperty("SubCondition")]
internal sealed class NotCondition : IHitTester
{
    private IHitTester subCondition;

    private void OnSubConditionChanged(object sender, EventArgs e)
    {
        Changed?.Invoke(this, e);
    }

    public IHitTester SubCondition
    {
        get => subCondition;
        set
        {
            if (subCondition != null)
            {
                subCondition.Changed -= OnSubConditionChanged;
                subCondition.Clear();
            }

            subCondition = value;
            if (subCondition != null)
            {
                subCondition.Changed += OnSubConditionChanged;
            }
        }
    }

    public bool IsHit(object objectUnderTest, DependencyObject relativeTo) => SubCondition != null && !SubCondition.IsHit(objectUnderTest, relativeTo);

    public event EventHandler Changed;

    public IHitTester Clone(bool deep = false)
    {
        var arcProConditionClass = new NotCondition();
        // Assigning through the setter makes the clone subscribe to its own copy of the child.
        arcProConditionClass.SubCondition = SubCondition == null ? null : SubCondition.Clone(false);
        return arcProConditionClass;
    }

    public void Clear()
    {
        if (subCondition != null)
        {
            subCondition.Clear();
        }

        subCondition = null;
        Changed = null;
    }
}
