/*
 * Base view models that report validation messages through INotifyDataErrorInfo. The constructor
 * creates a ViewModelMessages store and forwards each of its Changed events as ErrorsChanged with
 * the same property name, so bound views query GetErrors or GetWarnings again. HasErrors and
 * HasWarnings are true when the store returns any error or warning message. The generic subclass
 * adds a Model that only derived classes can assign.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels;

public abstract class BaseValidationViewModel : BaseViewModel, INotifyDataErrorInfo, INotifyDataErrors
{
	protected BaseValidationViewModel()
	{
        Messages = new ViewModelMessages();
		// Messages is get-only and set here, so this one subscription covers the object's whole
		// lifetime.
		Messages.Changed += Messages_Changed;
	}
    public ViewModelMessages Messages { get; }

    private void Messages_Changed(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        OnErrorsChanged(e.PropertyName);
    }

    protected void OnErrorsChanged(params string[] propertyNames)
    {
        // A null array throws, while an empty array raises nothing.
        if (propertyNames == null) throw new ArgumentNullException(nameof(propertyNames));
        foreach (var propertyName in propertyNames)
        {
            // This binds to the single-string overload rather than calling itself, because a
            // normal-form match beats the expanded params form.
            OnErrorsChanged(propertyName);
        }
    }

    public virtual void OnErrorsChanged(string propertyName = "")
    {
        // With no subscribers nothing is raised; the empty-string default produces event args
        // that, by the INotifyDataErrorInfo convention, refer to the whole object rather than one
        // property.
        if (ErrorsChanged == null) return;
        ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Triggers the <see cref="INotifyDataErrorInfo.ErrorsChanged"/> event using a expression that refers to a property value, rather than a string name.
    /// </summary>
    /// <typeparam name="T">The type of the property.</typeparam>
    /// <param name="propertyExpression">An expression getting the property value.</param>
    protected void OnErrorsChanged<T>(Expression<Func<T>> propertyExpression)
    {
        string propertyName = ReflectionNameHelper.GetMemberNameFromGetter(propertyExpression);
        OnErrorsChanged(propertyName);
    }

    public virtual bool HasErrors { get { return Messages.GetErrors().Any(); } }

    public virtual bool HasWarnings { get { return Messages.GetWarnings().Any(); } }

    #region INotifyDataErrorInfo

    public event EventHandler<DataErrorsChangedEventArgs>? ErrorsChanged;

    public virtual System.Collections.IEnumerable GetErrors(string? propertyName)
    {
        // Null, empty or whitespace names give an empty sequence, so this method never returns
        // object-level messages even when HasErrors is true.
        if (string.IsNullOrWhiteSpace(propertyName))
            return Enumerable.Empty<ViewModelMessage>();
        return Messages.GetErrors(propertyName);
    }

    public virtual System.Collections.IEnumerable GetWarnings(string? propertyName)
    {
        if (string.IsNullOrWhiteSpace(propertyName))
            return Enumerable.Empty<ViewModelMessage>();
        return Messages.GetWarnings(propertyName);
    }
    #endregion
}

public abstract class BaseValidationViewModel<TModel> : BaseValidationViewModel
{
    protected BaseValidationViewModel()
    {
    }

    #region Properties

	public TModel? Model { get; protected set; }

    #endregion
}
