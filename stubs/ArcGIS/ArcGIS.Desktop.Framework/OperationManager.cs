// Stand-in for the GIS host's SDK: the undo/redo stack of a view, pane or project: the operations done or added through it, last on top.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Desktop.Framework.Contracts;

namespace ArcGIS.Desktop.Framework {
	public class OperationManager {
		private readonly List<Operation> _undo = new List<Operation>();
		private readonly List<Operation> _redo = new List<Operation>();

		// The operation is done, then put on the undo stack.
		public async Task DoAsync(Operation operation) {
			await operation.DoAsync();
			_undo.Add(operation);
			_redo.Clear();
		}

		// The operation is put on the undo stack and its work started.
		public void AddUndoOperation(Operation operation) {
			_undo.Add(operation);
			_redo.Clear();
			_ = operation.DoAsync();
		}

		public void RemoveUndoOperation(Operation operation) => _undo.Remove(operation);

		// The topmost operation of the category (any category for an empty one), or null.
		public Operation PeekUndo(string category) =>
			_undo.LastOrDefault(operation => string.IsNullOrEmpty(category) || operation.Category == category);

		public async Task UndoAsync() {
			var operation = _undo.LastOrDefault();
			if (operation == null) return;
			_undo.Remove(operation);
			await operation.UndoAsync();
			_redo.Add(operation);
		}

		// The action runs at once; its operations are those it does through this manager.
		public void CreateCompositeOperation(Action action, string name) => action();
	}
}
