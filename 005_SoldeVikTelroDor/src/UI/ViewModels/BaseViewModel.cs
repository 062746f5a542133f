/*
 * Base view models that raise PropertyChanging and PropertyChanged. SetProperty compares the
 * stored and new value with the default equality comparer and, only if they differ, raises
 * PropertyChanging, writes the field, then raises PropertyChanged, returning whether anything
 * changed. Names come from CallerMemberName, from a params list, or from a getter expression
 * resolved through ReflectionNameHelper. The generic subclass holds a Model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels;

public abstract class BaseViewModel : INotifyPropertyChanged, INotifyPropertyChanging
{
    protected BaseViewModel()
    {
    }

    protected void OnPropertyChanged<T>(Expression<Func<T>> propertyExpression)
    {
        string propertyName = ReflectionNameHelper.GetMemberNameFromGetter(propertyExpression);
        OnPropertyChanged(propertyName);
    }

    protected void OnPropertyChanged(params string[] propertyNames)
    {
        if (propertyNames == null) throw new ArgumentNullException(nameof(propertyNames));
        foreach (var propertyName in propertyNames)
        {
            // Resolves to the single nullable-string overload, so there is no recursion.
            OnPropertyChanged(propertyName);
        }
    }

    /// <summary>
    /// Called from a property setter with no argument, the compiler supplies that property's name.
    /// </summary>
    public virtual void OnPropertyChanged([CallerMemberName] string? propertyName = default)
    {
        if (PropertyChanged == null) return;
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    protected void OnPropertyChanging<T>(Expression<Func<T>> propertyExpression)
    {
        string propertyName = ReflectionNameHelper.GetMemberNameFromGetter(propertyExpression);
        OnPropertyChanging(propertyName);
    }

    protected virtual void OnPropertyChanging([CallerMemberName] string? propertyName = default)
    {
        if (PropertyChanging == null) return;
        PropertyChanging(this, new PropertyChangingEventArgs(propertyName));
    }

    protected bool SetProperty<TValue>(ref TValue? field, TValue? newValue, [CallerMemberName] string? propertyName = null)
    {
        // Equal values, including two nulls, return false and raise no events, so reassigning the
        // current value is silent.
        if (EqualityComparer<TValue?>.Default.Equals(field, newValue)) return false;
        // Raised before the write so handlers can still read the old value.
        OnPropertyChanging(propertyName);
        field = newValue;
        OnPropertyChanged(propertyName);
        return true;
    }

    protected bool SetProperty<TValue>(ref TValue? field, TValue? newValue, Expression<Func<TValue>> propertyExpression) =>
        SetProperty(ref field, newValue, ReflectionNameHelper.GetMemberNameFromGetter(propertyExpression));

    #region INPC

    public event PropertyChangedEventHandler? PropertyChanged;
    public event PropertyChangingEventHandler? PropertyChanging;

    #endregion INPC
}

public abstract class BaseViewModel<TModel> : BaseViewModel
{
    protected BaseViewModel()
    {
    }

    #region Properties

	public TModel? Model { get; protected set; }

    #endregion
}
