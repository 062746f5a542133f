/*
 * Models one parameter as a selectable, user-named field, keyed by a non-null key and a non-null
 * ParameterDescription whose default name seeds FieldName in the constructor. Every FieldName
 * write is reduced to letters, digits and underscores, and falls back to the default name when
 * nothing is left. A real change raises PropertyChanging, PropertyChanged and then
 * FieldNameChanged. Assigning Field copies its name through that same setter. MarkNameAsValid
 * stores the current name as ValidFieldName and clears the FieldName messages, while
 * UpdateMessages attaches a validation log to FieldName instead.
 */
using System;
using System.Linq;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.UI.ViewModels
{
  public sealed class Variable : BaseValidationViewModel
  {
    private string _fieldName;
    private string _validFieldName;
    private FieldViewModelSimple _field;
    public event EventHandler SelectionChanged;
    public event EventHandler FieldNameChanged;
    private bool _isSelected;
    private bool _showWarnings = true;

    public Variable(object key, ParameterDescription description)
    {
      Key = key ?? throw new ArgumentNullException(nameof(key));
      Description = description ?? throw new ArgumentNullException(nameof(description));
      FieldName = description.DefaultFieldName;
    }

    public object Key { get; private set; }

    public FieldViewModelSimple Field
    {
      get { return _field; }
      set
      {
        // A null field is ignored, so both the field and FieldName keep their current values.
        if (value == null) return;
        _field = value;
        FieldName = _field.Name;
      }
    }

    public ParameterDescription Description { get; private set; }

    public string FieldName
    {
      get { return _fieldName; }
      set
      {
        // first strip invalid chars
        var stripped = (value == null) ? string.Empty : StripInvalidTableCharacters(value);
        // The comparison uses the stripped value, so after "my name!" becomes "myname", a later
        // "myname" returns here with no events.
        if (Equals(stripped, _fieldName)) return;

        OnPropertyChanging(nameof(FieldName));
        // When stripping removes every character, as with "-!-", the description's default name is
        // stored instead.
        _fieldName = (string.IsNullOrEmpty(stripped))
          ? Description.DefaultFieldName
          : stripped;
        OnPropertyChanged(nameof(FieldName));
        // FieldNameChanged fires after PropertyChanged, so its handlers already read the new name.
        OnFieldNameChanged(EventArgs.Empty);
      }
    }

    public bool IsSelected
    {
      get { return _isSelected; }
      set
      {
        if (value == _isSelected) return;

        OnPropertyChanging(nameof(IsSelected));
        _isSelected = value;
        OnPropertyChanged(nameof(IsSelected));
        OnSelectionChanged(EventArgs.Empty);
      }
    }

    public string ValidFieldName
    {
      get { return _validFieldName; }
      set
      {
        if (Equals(value, _validFieldName)) return;

        OnPropertyChanging(nameof(ValidFieldName));
        _validFieldName = value;
        OnPropertyChanged(nameof(ValidFieldName));
      }
    }

    public bool ShowWarnings
    {
      get { return _showWarnings; }
      set
      {
        if (_showWarnings == value) return;

        OnPropertyChanging(nameof(ShowWarnings));
        _showWarnings = value;
        OnPropertyChanged(nameof(ShowWarnings));
      }
    }

    internal void MarkNameAsValid()
    {
      ValidFieldName = FieldName;
      Messages.SetMessages(nameof(FieldName), null);
    }

    internal void UpdateMessages(IMessageLog validationResult)
    {
      Messages.SetMessages(nameof(FieldName), validationResult);
    }

    // A table or field name holds letters, digits and underscores only.
    private static string StripInvalidTableCharacters(string value)
      => new string(value.Where(c => char.IsLetterOrDigit(c) || c == '_').ToArray());

    private void OnFieldNameChanged(EventArgs e)
    {
      // The handler is copied to a local so that the null check and the call use the same
      // delegate.
      var handler = FieldNameChanged;
      if (handler == null) return;
      handler(this, EventArgs.Empty);
    }

    private void OnSelectionChanged(EventArgs e)
    {
      var handler = SelectionChanged;
      if (handler == null) return;
      handler(this, EventArgs.Empty);
    }
  }
}
