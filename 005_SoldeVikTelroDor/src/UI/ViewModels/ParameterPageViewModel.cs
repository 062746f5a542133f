/*
 * Base view model for a page of tool parameters. The constructor stores the parameters, takes the
 * first as the primary one (its display name becomes the title) and subscribes to Validated on
 * those that are ToolParameter2. Each validation result goes to the property name registered
 * through AddValidation, then to the OnParameterValidated hook. Dispose removes those
 * subscriptions. Context help opens through a lazily created command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common;
using RelayCommand = SoldeVik.TelroDor.Internal.RelayCommand2;

namespace SoldeVik.TelroDor.UI.ViewModels
{
	public abstract class ParameterPageViewModel : ControlViewModelBase, IHistoryViewModel
	{
		protected string _title;

		protected bool _visible = true;

		protected bool _complete = true;

		private readonly Internal.IParameter[] _parameters;

		private readonly Dictionary<Internal.IParameter, string> _parameterPropertyMapping = new Dictionary<Internal.IParameter, string>();

		protected bool _showTitle = true;

		protected object _contextHelpRtf;

		protected string _contextHelp = "";

		protected ICommand _showContextHelpCommand;

		protected bool _isContextHelpPopupOpened;
		
		public string Title
		{
			get
			{
				return _title;
			}
			set
			{
				_title = value;
			}
		}

		public string TocTooltip
		{
			get
			{
				string text = PrimaryParam?.Tooltip;
				// An empty tooltip is returned as null, the same as a missing one.
				if (!string.IsNullOrEmpty(text))
				{
					return text;
				}
				return null;
			}
		}

		public bool IsHistoryEnabled { get; set; } = true;

		public bool IsLastPage { get; set; }

		public bool FitToWindow
		{
			get;
			set;
		}

		public bool Visible
		{
			get
			{
				return _visible;
			}
			set
			{
				SetProperty(ref _visible, value, () => Visible);
			}
		}

		public virtual bool Complete
		{
			get
			{
				// A hidden page counts as complete whatever _complete holds, so it never reports
				// itself incomplete.
				if (!Visible)
				{
					return true;
				}
				return _complete;
			}
		}

		protected ParameterPageViewModel(params Internal.IParameter[] parameters)
		{
			_parameters = parameters;
			// With no parameters, PrimaryParam is null, the title stays unset and TocTooltip
			// returns null.
			PrimaryParam = _parameters.FirstOrDefault();
			if (PrimaryParam?.DisplayName != null)
			{
				_title = PrimaryParam.DisplayName;
			}
			// Only ToolParameter2 instances raise Validated here; other IParameter types never
			// reach ParameterValidatedHandler.
			foreach (ToolParameter2 parameter in _parameters.OfType<ToolParameter2>())
			{
				parameter.Validated += ParameterValidatedHandler;
			}
		}

		public override string ToString()
		{
			return Title;
		}

		public virtual async Task Initialize()
		{
			// The default yields once so that it still completes asynchronously.
			await Task.Yield();
		}

		public Internal.IParameter PrimaryParam
		{
			get;
		}

		protected override void Dispose(bool disposing)
		{
			if (!IsDisposed)
			{
				if (disposing)
				{
					// Uses the same filter as the constructor, so each handler that was added is
					// removed.
					foreach (ToolParameter2 parameter in _parameters.OfType<ToolParameter2>())
					{
						parameter.Validated -= ParameterValidatedHandler;
					}
				}
			}
			base.Dispose(disposing);
		}

		public override async Task SaveToHistory()
		{
			// Children are saved one after another; each save finishes before the next starts.
			foreach (ControlViewModelBase childControl in ControlViewModels)
			{
				await childControl.SaveToHistory();
			}
		}

		private void ParameterValidatedHandler(Internal.IParameter parameter, Internal.IMessageLog validationResult)
		{
			// A parameter not registered through AddValidation skips SetMessages but still reaches
			// OnParameterValidated.
			if (_parameterPropertyMapping.TryGetValue(parameter, out var value))
			{
				SetMessages(value, validationResult, true);
			}
			OnParameterValidated(parameter, validationResult);
		}

		protected void AddValidation(string propertyName, Internal.IParameter parameter)
		{
			// Dictionary.Add throws if the same parameter is registered twice, so each parameter
			// maps to one property.
			_parameterPropertyMapping.Add(parameter, propertyName);
		}

		protected virtual void OnParameterValidated(Internal.IParameter parameter, Internal.IMessageLog validationResult)
		{
		}

		public bool ShowTitle
		{
			get
			{
				return _showTitle;
			}
			set
			{
				SetProperty(ref _showTitle, value, () => ShowTitle);
			}
		}

		public bool IsContextHelpPopupOpened
		{
			get
			{
				return _isContextHelpPopupOpened;
			}
			set
			{
				if (value)
				{
					// The statistics event is raised on every assignment of true, before
					// SetProperty runs.
					InvokeStatisticsPropertyChanged(StatisticsPropertyType.HelpContext, null);
				}
				SetProperty(ref _isContextHelpPopupOpened, value, () => IsContextHelpPopupOpened);
			}
		}

		protected void LoadHelp()
		{
		}

		public ICommand ShowContextHelpCommand
		{
			get
			{
				ICommand showContextHelpCommand = _showContextHelpCommand;
				// Built on first access and then cached. A null or non-bool command parameter
				// makes the cast throw.
				if (showContextHelpCommand == null)
				{
					ICommand obj = new RelayCommand(delegate(object p)
					{
						IsContextHelpPopupOpened = (bool)p;
					});
					ICommand showContextHelpCommand2 = obj;
					_showContextHelpCommand = obj;
					showContextHelpCommand = showContextHelpCommand2;
				}
				return showContextHelpCommand;
			}
		}
	}

}
