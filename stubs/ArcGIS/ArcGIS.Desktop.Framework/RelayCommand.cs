// Stand-in for the GIS host's SDK: a command that runs the action it was given (with or without the command parameter); it can run
// while its can-execute function says so (always without one); WPF's CommandManager tells when to ask again.
using System;
using System.Windows.Input;

namespace ArcGIS.Desktop.Framework {
	public class RelayCommand : ICommand {
		private readonly Action<object> _execute;
		private readonly Func<object, bool> _canExecute;

		public RelayCommand(Action execute, Func<bool> canExecute = null)
			: this(_ => execute(), canExecute == null ? null : _ => canExecute()) {
		}

		public RelayCommand(Action<object> execute, Func<object, bool> canExecute = null) {
			_execute = execute ?? throw new ArgumentNullException(nameof(execute));
			_canExecute = canExecute;
		}

		public event EventHandler CanExecuteChanged {
			add => CommandManager.RequerySuggested += value;
			remove => CommandManager.RequerySuggested -= value;
		}

		public bool CanExecute(object parameter) => _canExecute?.Invoke(parameter) ?? true;

		public void Execute(object parameter) => _execute(parameter);
	}
}
